/*
 * Runs the evolution scene end to end through the SceneTest helpers. Start writes the files the
 * outside process would leave in IPC and toUnity, builds the scene and runs one frame, and Frame
 * hands a typed line to the scene before advancing 0.1 seconds per frame. Results are read from
 * the files the scene writes into IPC, from the children of the grid cells, the detail view and
 * the carousel, and from the captured log where errors appear. A grid file named i-j-id lands in
 * cell i + 5·j, so 2-3-17 goes to cell 17; child 0 carries the cell's colour, and child 1 is the
 * effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace ScriptTests
{
    /// <summary>The jobs that run in the scene, through the example's scene and the frame loop.</summary>
    public class SceneTests : SceneTest
    {
        [Fact]
        public void InitialModelIsShownAtSceneStart()
        {
            // The default model from Start has a duration of 2 and no looping, which the built
            // system must keep.
            Start();
            GameObject model = Scene.InitialModelParent.GetChild(0).gameObject;
            Assert.Equal("InitialModel", model.name);
            Assert.Equal((2f, false), (model.GetComponent<ParticleSystem>().main.duration, model.GetComponent<ParticleSystem>().main.loop));
            Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, model.GetComponent<ParticleSystemRenderer>().maskInteraction);
            Assert.NotNull(model.GetComponent<ParticleSystemUtilities>());
        }

        [Fact]
        public void GridLoadReplacesTheEffectsAndClearsTheFlag()
        {
            Start(grid: new[] { "2-3-17", "4-0-5" });
            Assert.Equal("2-3-17", Cell(17).GetChild(1).name);
            Assert.Equal("4-0-5", Cell(4).GetChild(1).name);
            // After loading, the scene writes 0 back to the flag, marking the request as handled.
            Assert.Equal("0", Read("IPC/loadMatrix"));

            LoadGrid("2-3-40");
            Frame();
            // The reload clears old effects even from cells that get no new file, so cell 4 keeps
            // only its colour child.
            Assert.Equal(new[] { 2, 1 }, new[] { Cell(17).childCount, Cell(4).childCount });
            Assert.Equal("2-3-40", Cell(17).GetChild(1).name);
        }

        [Fact]
        public void LoadFlagOtherThanOneLeavesTheGrid()
        {
            Start(grid: "2-3-17");
            LoadGrid("1-1-30");
            // Only the exact text 1 triggers a load: 0 is ignored without a message, 1 followed by
            // a newline logs an error, and a missing file logs another.
            Write("IPC/loadMatrix", "0");
            Frame();
            Write("IPC/loadMatrix", "1\n");
            Frame();
            Assert.Contains("Error: Contents of file loadMatrix must be 1 or 0", Log.ToString());
            System.IO.File.Delete(System.IO.Path.Combine(Data, "IPC/loadMatrix"));
            Frame();
            Assert.Contains("Error: File loadMatrix does not exist", Log.ToString());
            Assert.Equal("2-3-17", Cell(17).GetChild(1).name);
            // 1-1-30 would have gone to cell 6 (1 + 5·1), which still holds only its colour child.
            Assert.Equal(1, Cell(6).childCount);
        }

        [Fact]
        public void ClickShowsACopyAndMarksTheCell()
        {
            Start(grid: new[] { "2-3-17", "1-0-8" });
            // The copy in the detail view is scaled by 3 and the clicked cell turns red; a later
            // click replaces the copy and turns the old cell white.
            Frame("click 2 3");
            Assert.Equal("2-3-17", Scene.Detail.GetChild(1).name);
            Assert.Equal(Vector3.one * 3, Scene.Detail.GetChild(1).localScale);
            Assert.Equal(Color.red, Colour(Cell(17)));

            Frame("click 1 0");
            Assert.Equal(2, Scene.Detail.childCount);
            Assert.Equal("1-0-8", Scene.Detail.GetChild(1).name);
            Assert.Equal((Color.white, Color.red), (Colour(Cell(17)), Colour(Cell(1))));
        }

        [Fact]
        public void SameCellAgainOrAnEmptyOneShowsNothingNew()
        {
            Start(grid: "2-3-17");
            // Clicking the shown cell again, an empty cell or coordinates 20, 20 adds no copy and
            // throws nothing.
            Frame("click 2 3");
            Frame("click 2 3");
            Assert.Equal(1, Scene.Detail.childCount);

            Frame("click 0 0");
            Frame("click 20 20");
            Assert.Equal(1, Scene.Detail.childCount);
            Assert.DoesNotContain("Exception", Log.ToString());
        }

        [Fact]
        public void WheelZoomsTheCopyNeverBelowATenth()
        {
            Start(grid: "2-3-17");
            Frame("click 2 3");
            // From the click's scale of 3, a scroll of 2 gives 4, and a scroll of -100 is held at
            // the floor of 0.1.
            Frame("scroll 2");
            Assert.Equal(4f, Scene.Detail.GetChild(1).localScale.x, 3);
            Frame("scroll -100");
            Assert.Equal(0.1f, Scene.Detail.GetChild(1).localScale.x, 3);
        }

        [Fact]
        public void SelectPutsTheEffectInTheFirstFreeSlotOnce()
        {
            Start(grid: new[] { "2-3-17", "0-0-3" });
            Frame("click 2 3");
            Frame("press select");
            // The fitness file holds five comma-separated ids, with -1 for a free slot; id 17
            // takes slot 0 and is copied into the first carousel slot.
            Assert.Equal("17,-1,-1,-1,-1", Read("IPC/fitness"));
            Assert.Equal("2-3-17", Scene.Carousel.GetChild(0).GetChild(1).name);

            // Selecting 17 again changes nothing, and id 3 from cell 0 then takes the next free
            // slot.
            Frame("press select");
            Frame("click 0 0");
            Frame("press select");
            Assert.Equal("17,3,-1,-1,-1", Read("IPC/fitness"));
        }

        [Fact]
        public void DeselectTakesTheIdOutOfItsSlot()
        {
            Start(grid: new[] { "2-3-17", "0-0-3" });
            Frame("click 2 3");
            Frame("press select");
            // Deselect frees the slot and removes both the carousel copy and the detail copy.
            Frame("press deselect");
            Assert.Equal("-1,-1,-1,-1,-1", Read("IPC/fitness"));
            Assert.Equal(new[] { 1, 1 }, new[] { Scene.Carousel.GetChild(0).childCount, Scene.Detail.childCount });

            Frame("click 0 0");
            // Deselecting an id that is in no slot only logs an error.
            Frame("press deselect");
            Assert.Contains("Error: Cannot find id=3 in the selection", Log.ToString());
        }

        [Fact]
        public void FinalSelectionExportsTheShownId()
        {
            Start(grid: "2-3-17");
            Frame("click 2 3");
            Frame("press final");
            Assert.Equal("17", Read("IPC/export"));
        }

        [Fact]
        public void EvolveLocksTheButtonsUntilTheProcessAnswers()
        {
            Start();
            Assert.False(Scene.LoadingIcon.activeSelf);
            // While the evolve file holds a nonzero count, every button stays locked, further
            // presses are ignored and the loading icon turns, reaching 8 degrees here.
            Frame("press evolve10k");
            Assert.Equal("10000", Read("IPC/evolve"));
            Frame("press evolve1k", 3);
            Assert.Equal("10000", Read("IPC/evolve"));
            Assert.True(Scene.Buttons.Values.All(b => !b.interactable));
            Assert.True(Scene.LoadingIcon.activeSelf);
            Assert.Equal(8f, Scene.LoadingIcon.transform.eulerAngles.z, 3);

            // Writing 0, as the outside process does when it finishes, unlocks the buttons and
            // hides the icon on the next frame.
            Write("IPC/evolve", "0");
            Frame();
            Assert.True(Scene.Buttons.Values.All(b => b.interactable));
            Assert.False(Scene.LoadingIcon.activeSelf);
            Frame("press evolve1k");
            Assert.Equal("1000", Read("IPC/evolve"));
        }

        [Fact]
        public void EvolveFileOtherThanZeroKeepsTheButtonsLocked()
        {
            Start();
            Frame("press evolve1k");
            // Only the exact text 0 unlocks: a trailing newline or an empty file keeps the buttons
            // locked.
            foreach (string text in new[] { "0\n", "" })
            {
                Write("IPC/evolve", text);
                Frame();
                Assert.False(Scene.Buttons["select"].interactable);
            }
        }

        [Fact]
        public void DimensionsFillTheDropdownsAndChangesAreWritten()
        {
            Start();
            Assert.Equal(new[] { "0-Speed", "1-Size", "2-Lifetime", "3-Colour" }, Scene.DimensionX.options.Select(o => o.text));
            Assert.Equal((0, 1, 4), (Scene.DimensionX.value, Scene.DimensionY.value, Scene.DimensionY.options.Count));
            // Each change writes both chosen indices as x,y, so X set to 2 with Y still at 1 gives
            // 2,1.
            Frame("dim x 2");
            Assert.Equal("2,1", Read("IPC/chosenDimensions"));
            Frame("dim y 3");
            Assert.Equal("2,3", Read("IPC/chosenDimensions"));
        }

        [Fact]
        public void MalformedOrMissingDimensionListLogsAnError()
        {
            // Without Start, only the initial model exists; the missing dimensions file is logged
            // with its full path instead of throwing.
            Write("IPC/initial0.json", "{}");
            Scene = new Example.EvolutionScene();
            Frame();
            Assert.Contains("Error: File does not exist. path = " + System.IO.Path.Combine(Data, "IPC/dimensions"), Log.ToString());
            Assert.DoesNotContain("Exception", Log.ToString());

            Engine.UnloadScene();
            // An entry without the dash, here Size, is reported by name; the scene is unloaded
            // first so the new one starts fresh.
            Write("IPC/dimensions", "0-Speed,Size");
            Scene = new Example.EvolutionScene();
            Frame();
            Assert.Contains("Error: Incorrect number of attributes dimension = Size", Log.ToString());
        }

        [Fact]
        public void CellColoursFollowGridSelectionAndKeys()
        {
            Start(grid: "2-3-17");
            GameData data = GameManager.GetGameData();
            Assert.Equal((data.ColorFilled, data.ColorDefault), (Colour(Cell(17)), Colour(Cell(0))));

            Frame("click 2 3");
            Frame("press select");
            Assert.Equal(data.ColorFilled, Colour(Scene.Carousel.GetChild(0)));
            // A deselected carousel slot keeps the filled colour until the key input resets it to
            // the default.
            Frame("press deselect");
            Assert.Equal(data.ColorFilled, Colour(Scene.Carousel.GetChild(0)));
            Frame("key");
            Assert.Equal(data.ColorDefault, Colour(Scene.Carousel.GetChild(0)));
        }

        [Fact]
        public void EffectThatDoesNotLoopStartsAgain()
        {
            Start();
            ParticleSystem ps = Scene.InitialModelParent.GetChild(0).GetComponent<ParticleSystem>();
            // With a duration of 2 and 0.1 seconds per frame, the effect stops within 30 frames,
            // and the next frame plays it again.
            for (int i = 0; ps.isPlaying && i < 30; i++) Frame();
            Assert.False(ps.isPlaying);
            Frame();
            Assert.True(ps.isPlaying);
        }

        [Fact]
        public void SpaceLogsTheStartLifetimeKeys()
        {
            // The logged keys (value 1 at time 0 and 0 at time 1, with slopes of -1) match the
            // LinearDecrease row in DescriptionTests; each key's numbers are followed by a line
            // giving its time.
            Start("{\"_StartLifetime\": {\"_Mode\": 1, \"_CurvePreset\": 2}}");
            Frame("key");
            Assert.Contains("0, 1, -1, -1, 0, 0 \ntime: 0", Log.ToString());
            Assert.Contains("1, 0, -1, -1, 0, 0 \ntime: 1", Log.ToString());
        }
    }
}
