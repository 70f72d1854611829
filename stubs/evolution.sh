#!/usr/bin/env bash
# A plain stand-in for the outside evolution process: it does no evolution. It writes the files that
# the scripts read (src/Constants.cs) and, each time IPC/evolve asks for steps, a next grid whose
# values vary with the cell and the generation. Flag files are written without a newline, and whole
# (by a rename), so that no read finds one empty.
# Usage: bash stubs/evolution.sh DIR
set -eu
DIR=$1
mkdir -p "$DIR/IPC" "$DIR/toUnity"

flag() { printf %s "$2" > "$DIR/IPC/.$1"; mv "$DIR/IPC/.$1" "$DIR/IPC/$1"; }

grid() {
  rm -f "$DIR"/toUnity/*.json
  for cell in $(seq 0 24); do
    local i=$((cell % 5)) j=$((cell / 5)) id=$(($1 * 25 + cell)) loop=true
    [ $(((cell + $1) % 7)) -eq 0 ] && loop=false
    cat > "$DIR/toUnity/$i-$j-$id.json" <<JSON
{"_Duration": $((1 + (cell + $1) % 5)), "_Looping": $loop,
 "_StartLifetime": {"_ConstantMax": $((1 + cell % 3))}, "_StartSpeed": {"_ConstantMax": $(($1 + i))},
 "_StartColor": {"_ColorMax": {"r": 0.$((cell % 10)), "g": 0.$(($1 % 10)), "b": 1, "a": 1}},
 "_EmissionPSR": {"_RateOverTime": {"_ConstantMax": $((10 + 5 * j))}},
 "_ShapePSR": {"_ShapeTypeRaw": $(((cell + $1) % 5)), "_Radius": 0.$((1 + i))},
 "_Renderer": {"_Material": $(((cell + $1) % 12))}}
JSON
  done
  flag loadMatrix 1
}

cat > "$DIR/IPC/initial0.json" <<JSON
{"_Duration": 2, "_Looping": false, "_StartLifetime": {"_Mode": 1, "_CurvePreset": 3},
 "_EmissionPSR": {"_RateOverTime": {"_ConstantMax": 20}}}
JSON
flag dimensions "0-Speed,1-Size,2-Lifetime,3-Colour"
flag evolve 0
generation=0
grid $generation

while sleep 0.5; do
  steps=$(cat "$DIR/IPC/evolve" 2>/dev/null || echo 0)
  if [[ $steps =~ ^[0-9]+$ ]] && [ "$steps" != 0 ]; then
    generation=$((generation + 1))
    grid $generation
    flag evolve 0
  fi
done
