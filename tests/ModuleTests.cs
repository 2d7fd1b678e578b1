using System.Threading;
using Example;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every class in the site collection gets one InitializedRig, built once and disposed after
    /// the last of them; xUnit runs a collection's tests one at a time.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<InitializedRig> { }

    /// <summary>
    /// The control modules and the library's own components on one connected, initialized site.
    /// </summary>
    [Collection("site")]
    public class ModuleTests
    {
        readonly Rig rig;

        /// <summary>
        /// xUnit passes the collection's single InitializedRig to every instance.
        /// </summary>
        public ModuleTests(InitializedRig rig) { this.rig = rig; }

        void Run(params string[] lines) { foreach (string line in lines) rig.Site.Run(line); }

        [Fact]
        public void GenericSendsOneValueAndSplitsTheFeedback()
        {
            Run("generic VALUE_HIGH 1", "generic VALUE_LOW 2", "generic SETVALUE");

            // 1 in the high word and 2 in the low: 1 × 65536 + 2 = 65538.
            Rig.Wait(() => 65538.Equals(rig.Device.Value(3, Site.Generic, 5)), "the value on the device");
            // 0x00030004 splits into 3 from the high 16 bits and 4 from the low 16 bits.
            rig.Device.Set(3, Site.Generic, 5, 0x00030004);
            rig.Output("generic", "VALUE_HIGH_FB", "3");
            rig.Output("generic", "VALUE_LOW_FB", "4");
        }

        [Fact]
        public void StateFollowsTheDevice()
        {
            Run("state STATEON");
            rig.Output("state", "ACTUALSTATE", "1");
            // STATEON both raises the feedback and writes 1 to state variable 2000 on the device.
            Assert.Equal(1, rig.Device.Value(3, Site.State, 2000));
            Run("state STATEOFF");
            rig.Output("state", "ACTUALSTATE", "0");
            Run("state STATETOGGLE");
            rig.Output("state", "ACTUALSTATE", "1");

            // A change made on the device side alone also reaches ACTUALSTATE.
            rig.Device.Set(3, Site.State, 2000, 0);
            rig.Output("state", "ACTUALSTATE", "0");
        }

        [Fact]
        public void VoIPKeysReachTheDevice()
        {
            // Logged searches only past the mark, so lines logged by earlier tests can't satisfy
            // it.
            int mark = rig.Mark();
            Run("voip KEY_3", "voip KEY_POUND", "voip BACKSPACE", "voip REDIAL", "voip HOLD", "voip REJECT", "voip DIAL_PICKUP");

            // These four are momentary: the inner Logged finds the press (= 1) after the mark, the
            // outer one the release (= 0) after that, and mark moves past the release so the next
            // key must appear later in the log.
            foreach (string key in new[] { "373", "380", "385", "387" })
                mark = rig.Logged("<- set 3 000006 " + key + " = 0", rig.Logged("<- set 3 000006 " + key + " = 1", mark));
            // These three are logged only as set to 1, each after the one before.
            foreach (string key in new[] { "388", "383", "386" }) mark = rig.Logged("<- set 3 000006 " + key + " = 1", mark);

            // With off-hook feedback at 1, HANGUP must log a new 386 = 1 beyond all the lines
            // matched above.
            rig.Device.Set(3, Site.VoIPDialer, 392, 1);
            rig.Output("voip", "IS_OFFHOOK_FB", "1");
            Run("voip HANGUP");
            rig.Logged("<- set 3 000006 386 = 1", mark);
        }

        [Fact]
        public void VoIPSettingsAndFeedbackFollowTheDevice()
        {
            Run("voip AUTOANSWERRINGCOUNT 4");
            rig.Output("voip", "AUTOANSWERRINGCOUNT_FB", "4");
            // The rig is shared, so the current value is read and the toggle is checked against
            // its opposite.
            string silent = rig.Site["voip"].Output("IS_SILENTRINGING_FB");
            Run("voip SILENTRINGINGTOGGLE");
            rig.Output("voip", "IS_SILENTRINGING_FB", silent == "1" ? "0" : "1");

            rig.Device.Set(3, Site.VoIPDialer, 391, 1);
            rig.Output("voip", "IS_RINGING_FB", "1");
            // Text state variables use the string overload of Set and come back on the $ outputs.
            rig.Device.Set(3, Site.VoIPDialer, 394, "5551234");
            rig.Output("voip", "CALLID_TEXT$", "5551234");
            rig.Device.Set(3, Site.VoIPDialer, 390, "123");
            rig.Output("voip", "KEYPAD_TEXT$", "123");
            rig.Device.Set(3, Site.VoIPDialer, 393, 1);
            rig.Output("voip", "IS_ONHOLD_FB", "1");
            rig.Device.Set(3, Site.VoIPDialer, 317, 1);
            rig.Output("voip", "LINESTATUS_FB", "1");

            Run("voip AUTOANSWERTOGGLE");
            rig.Output("voip", "IS_AUTOANSWER_FB", "1");
            Assert.Equal(1, rig.Device.Value(3, Site.VoIPDialer, 341));
        }

        [Fact]
        public void VoIPSpeedDialsAreStoredRecalledAndNamed()
        {
            int mark = rig.Mark();
            Run("voip STOREKEYPADTEXT_AS_SPEEDDIAL[2]", "voip RECALL_SPEEDDIAL[2]", "voip NAMETEXT$ Bob", "voip STORENAMETEXT_TO_SPEEDDIAL[2]");

            // 506 = 1 must be logged after the mark and 507 = 1 after that.
            rig.Logged("<- set 3 000006 507 = 1", rig.Logged("<- set 3 000006 506 = 1", mark));
            // The last argument is the output index, so these check speed dial 2.
            rig.Output("voip", "NAME_SPEEDDIAL$", "Bob", 2);
            rig.Device.Set(3, Site.VoIPDialer, 505, "5551234");
            rig.Output("voip", "PHONENUM_SPEEDDIAL$", "5551234", 2);
        }

        [Fact]
        public void AnalogKeysAndCommandsReachTheDevice()
        {
            int mark = rig.Mark();
            Run("analog KEY_5", "analog KEY_STAR", "analog CLEAR", "analog FLASH", "analog STOREKEYPADTEXT_AS_SPEEDDIAL[3]", "analog RECALL_SPEEDDIAL[3]");
            // Each of the six is logged as 1 and then 0 on object 000001, in order, as with the
            // VoIP keys.
            foreach (string sv in new[] { "109", "115", "119", "121", "218", "219" })
                mark = rig.Logged("<- set 3 000001 " + sv + " = 0", rig.Logged("<- set 3 000001 " + sv + " = 1", mark));

            Run("analog DIAL_PICKUP");
            // DIAL_PICKUP and HANGUP set and clear the same state variable, 127.
            mark = rig.Logged("<- set 3 000001 127 = 1", mark);
            Run("analog HANGUP");
            rig.Logged("<- set 3 000001 127 = 0", mark);

            Run("analog SILENTRINGINGTOGGLE");
            rig.Output("analog", "SILENTRINGING_FB", "1");
            Run("analog AUTOANSWERTOGGLE");
            // The toggle leaves a ring count of 3 as well as enabling; AUTOANSWERSET then brings
            // enable back to 0.
            rig.Output("analog", "AUTOANSWERRINGCOUNT_FB", "3");
            rig.Output("analog", "AUTOANSWERENABLE_FB", "1");
            Run("analog AUTOANSWERSET");
            rig.Output("analog", "AUTOANSWERENABLE_FB", "0");
        }

        [Fact]
        public void AnalogFeedbackIsDecodedFromTheDevice()
        {
            // Registers 101 to 103 are filled with all ones first.
            foreach (ushort register in new ushort[] { 103, 102, 101 }) rig.Device.Set(3, Site.AnalogDialer, register, -1);
            // With 0x5551FFFF in 103 and 100 written last, the keypad text reads exactly 5551; the
            // F digits and the all-ones registers add nothing to it.
            rig.Device.Set(3, Site.AnalogDialer, 103, 0x5551FFFF);
            rig.Device.Set(3, Site.AnalogDialer, 100, -1);
            rig.Output("analog", "KEYPAD_TEXT$", "5551");

            foreach (ushort register in new ushort[] { 201, 202, 203 }) rig.Device.Set(3, Site.AnalogDialer, register, -1);
            // 0xFFFFFF21 in 200, with 201 to 203 all ones, gives 21 for speed dial 1, whose name
            // reads SPD 1.
            rig.Device.Set(3, Site.AnalogDialer, 200, unchecked((int)0xFFFFFF21));
            rig.Output("analog", "PHONENUM_SPEEDDIAL$", "21", 1);
            rig.Output("analog", "NAME_SPEEDDIAL$", "SPD 1", 1);

            rig.Device.Set(3, Site.AnalogDialer, 126, 1);
            rig.Output("analog", "IS_OFFHOOK_FB", "1");
            // 124 is cleared before 122 is set, and only then is ringing checked.
            rig.Device.Set(3, Site.AnalogDialer, 124, 0);
            rig.Device.Set(3, Site.AnalogDialer, 122, 1);
            rig.Output("analog", "IS_RINGING_FB", "1");
        }

        [Fact]
        public void LevelInDecibelsFollowsTheDevice()
        {
            // 65516 is −20 read as a signed 16-bit value; SET_NEWLEVEL 1 sends it to the device.
            Run("level NEWLEVEL 65516", "level SET_NEWLEVEL 1");

            Rig.Wait(() => (-160206).Equals(rig.Device.Value(3, Site.Level, 0)), "the log-converted -20 dB on the device");
            rig.Output("level", "ACTUALLEVEL", "65516");
            rig.Output("level", "GAUGE", "43690");
            // SET_NEWLEVEL is still 1, so this reaches the device at once, and a request of 50
            // comes back as 10.
            Run("level NEWLEVEL 50");
            rig.Output("level", "ACTUALLEVEL", "10");
            Assert.Equal(100000, rig.Device.Value(3, Site.Level, 0));
            Run("level SET_NEWLEVEL 0");

            // A device value of 0 gives ACTUALLEVEL 0 with its own gauge reading.
            rig.Device.Set(3, Site.Level, 0, 0);
            rig.Output("level", "ACTUALLEVEL", "0");
            rig.Output("level", "GAUGE", "58253");
        }

        [Fact]
        public void LevelInPercentRampsByWholeStepsAndStops()
        {
            Run("percent NEWLEVEL 40", "percent SET_NEWLEVEL");
            // The device holds the percentage scaled by 65536: 40 × 65536 = 2621440; the gauge is
            // 40 % of 65535, 26214.
            Rig.Wait(() => (40 * 65536).Equals(rig.Device.Value(3, Site.PercentLevel, 2)), "the percentage on the device");
            rig.Output("percent", "ACTUALLEVEL", "40");
            rig.Output("percent", "GAUGE", "26214");

            // The level keeps rising until RAISELEVEL 0 is sent.
            Run("percent RAISELEVEL 1");
            Rig.Wait(() => int.Parse(rig.Site["percent"].Output("ACTUALLEVEL")) >= 50, "the level to rise");
            Run("percent RAISELEVEL 0");
            // After stopping, the level must sit on a multiple of 5 at or above 50, then stay
            // unchanged for another half second.
            Thread.Sleep(500);
            int level = (int)rig.Device.Value(3, Site.PercentLevel, 2) / 65536;
            Assert.True(level >= 50 && level % 5 == 0, "raised by whole steps: " + level);
            Thread.Sleep(500);
            Assert.Equal(level * 65536, rig.Device.Value(3, Site.PercentLevel, 2));
        }

        [Fact]
        public void RoomJoinsAndLeavesAGroup()
        {
            // ASSIGNGROUP writes the GROUPVALUE of 2 to state variable 300.
            Run("room GROUPVALUE 2", "room ASSIGNGROUP");
            rig.Output("room", "ACTUALGROUP", "2");
            Assert.Equal(2, rig.Device.Value(3, Site.RoomCombiner, 300));

            // Unassigning writes 0 to the same state variable.
            Run("room UNASSIGNGROUP");
            rig.Output("room", "ACTUALGROUP", "0");
            Assert.Equal(0, rig.Device.Value(3, Site.RoomCombiner, 300));

            rig.Device.Set(3, Site.RoomCombiner, 300, 3);
            rig.Output("room", "ACTUALGROUP", "3");
        }

        [Fact]
        public void LibraryComponentsWithoutAModule()
        {
            short meter = 0;
            ushort gauge = 0, route = 0;
            // These callbacks may run off the test thread; Wait polls the captured locals.
            rig.Site.MeterComponent.OnUpdate = (value, g) => { meter = value; gauge = g; };
            rig.Site.RouterComponent.OnUpdate = value => route = value;
            int mark = rig.Mark();

            Run("meter subscribe");
            // 50 × 65536 on the device comes back as a meter value of 50 and a gauge of 32767.
            rig.Device.Set(3, Site.Meter, 0, 50 * 65536);
            Rig.Wait(() => meter == 50 && gauge == 32767, "the meter");

            // Preset 3 at the site is logged as recall 2 on the device.
            Run("preset 3");
            rig.Logged("<- parameter preset recall 2", mark);

            Run("router route 2");
            Rig.Wait(() => route == 2 && 2.Equals(rig.Device.Value(3, Site.Router, 0)), "the route");
            // Toggling route 2 while routed to 2 clears the route to 0.
            Run("router toggle 2");
            Rig.Wait(() => route == 0, "the route to toggle off");
            rig.Device.Set(3, Site.Router, 0, 5);
            Rig.Wait(() => route == 5, "the route from the device");
            // Derouting the current route, 5, also gives 0.
            Run("router deroute 5");
            Rig.Wait(() => route == 0, "the deroute");
        }
    }
}
