/*
 * Checks the pause toggle and its event, the break and restart flags set by restart and exit, and
 * screen saver registration on the shared SimEnv singleton.
 */
using GALVENO;
using Xunit;

namespace GALVENO.Tests
{
    [Collection("SimEnv")]
    public class SimEnvTests
    {
        [Fact]
        public void TogglePauseFlipsPauseStateAndRaisesPauseEvent()
        {
            var simEnv = SimEnv.Instance;
            // The test starts from a known unpaused state, because the singleton keeps state from
            // earlier tests.
            simEnv.SetPause(false);
            bool? raised = null;
            System.Action<bool> handler = paused => raised = paused;
            simEnv.OnPauseEvent += handler;
            try
            {
                simEnv.TogglePause();
                Assert.True(simEnv.PauseState);
                Assert.Equal(true, raised);
                simEnv.TogglePause();
                Assert.False(simEnv.PauseState);
                Assert.Equal(false, raised);
            }
            finally
            {
                // The handler is removed so the singleton holds no reference to this test after it
                // ends.
                simEnv.OnPauseEvent -= handler;
            }
        }

        [Fact]
        public void ScenarioRestartBreaksThePassAndKeepsRestartingWhileApplicationExitStopsIt()
        {
            var simEnv = SimEnv.Instance;
            try
            {
                simEnv.ClearBreakFlag();
                simEnv.TriggerScenarioRestart("test");
                Assert.True(simEnv.BreakExit);
                Assert.True(Globals.ContinousRestart);

                simEnv.ClearBreakFlag();
                simEnv.TriggerApplicationExit();
                Assert.True(simEnv.BreakExit);
                Assert.False(Globals.ContinousRestart);
            }
            finally
            {
                // Globals.ContinousRestart is put back to true, the value World.Reset also
                // restores.
                simEnv.ClearBreakFlag();
                Globals.ContinousRestart = true;
            }
        }

        [Fact]
        public void SetScreenSaverMakesUsTheCurrentScreenSaver()
        {
            ScreenSaver.SetScreenSaver();
            Assert.True(ScreenSaver.AreWeCurrentScreenSaver());
        }
    }
}
