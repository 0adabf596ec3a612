/*
 * Checks the game-over menu buttons and the pause menu against the static player record in
 * DataManager. Every test writes that record, and the assembly attribute stops the tests from
 * running in parallel. Each test builds a fresh World, sets player fields, fires a button or
 * queues a key, then reads the results back.
 */
using CompleteProject;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using Xunit;

    public class MenuTests
    {
        [Fact]
        public void NewRunTurnsGoldIntoDiamondsAndResetsStatsAndStage()
        {
            World world = new World();
            // Gold 7 and diamonds 10 give 13 after the button. In the next test, gold 5 with no
            // diamonds set gives 2. Both fit half the gold, rounded down, being added as diamonds.
            DataManager.player.gold = 7;
            DataManager.player.diamond = 10;
            DataManager.player.smallSceneLevel = 3;
            DataManager.player.bigSceneLevel = 2;
            DataManager.player.gunsId.Add(1);
            DataManager.player.hp = 40;
            DataManager.player.attack = 15;
            DataManager.player.speed = 7f;

            world.gameOver.newstart.onClick.Invoke();

            Assert.Equal(13, DataManager.player.diamond);
            Assert.Equal(0, DataManager.player.gold);
            Assert.Equal("13", world.gameOver.mainzhuanshi.text);
            Assert.Equal(1, DataManager.player.smallSceneLevel);
            Assert.Equal(1, DataManager.player.bigSceneLevel);
            Assert.Empty(DataManager.player.gunsId);
            Assert.Equal(100, DataManager.player.hp);
            Assert.Equal(10, DataManager.player.attack);
            Assert.Equal(5f, DataManager.player.speed);
            // Besides resetting stage, guns and stats, a new run hides the main panel.
            Assert.False(world.gameOver.mainPanel.gameObject.activeSelf);
        }

        [Fact]
        public void ContinueKeepsTheStageAndTurnsGoldIntoDiamonds()
        {
            World world = new World();
            DataManager.player.gold = 5;
            DataManager.player.smallSceneLevel = 3;
            DataManager.player.bigSceneLevel = 2;
            DataManager.player.attack = 15;

            world.gameOver.returnStart.onClick.Invoke();

            Assert.Equal(2, DataManager.player.diamond);
            Assert.Equal(0, DataManager.player.gold);
            // Continue copies the small level 3 into screening and the big level 2 into
            // mainScreening and keeps smallSceneLevel, yet attack still goes back to 10.
            Assert.Equal(3, world.gameOver.screening);
            Assert.Equal(2, world.gameOver.mainScreening);
            Assert.Equal(3, DataManager.player.smallSceneLevel);
            Assert.Equal(10, DataManager.player.attack);
        }

        [Fact]
        public void EscapePausesAndResumesTimeAndQuitSavesThePlayer()
        {
            new World();
            GameObject canvas = new GameObject("PauseCanvas");
            canvas.AddComponent<Canvas>().enabled = false;
            PauseManager pause = Engine.Fill(canvas.AddComponent<PauseManager>());
            Engine.Frame();

            Input.keysDown.Add(KeyCode.Escape);
            Engine.Frame();
            Assert.Equal(0f, Time.timeScale);
            Assert.True(canvas.GetComponent<Canvas>().enabled);
            // A second Escape on a later frame restores time scale 1, so the same key toggles the
            // pause.
            Input.keysDown.Add(KeyCode.Escape);
            Engine.Frame();
            Assert.Equal(1f, Time.timeScale);

            DataManager.player.gold = 42;
            DataManager.player.gunsId.Add(12);
            DataManager.rankData.name = "hero";
            pause.Quit();
            // Gold is zeroed in memory after Quit, and a new DataManager is added. The 42 read
            // below therefore comes from what Quit stored, not from the live object.
            DataManager.player.gold = 0;
            new GameObject("DataManager").AddComponent<DataManager>();
            Assert.Equal(42, DataManager.player.gold);
            Assert.Equal(new[] { 12 }, DataManager.player.gunsId);
            Assert.Equal("hero", DataManager.rankData.name);
        }
    }
}
