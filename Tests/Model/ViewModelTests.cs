using System;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.doip.viewModels;
using Xunit;

namespace Tests.Model
{
    public class ViewModelTests
    {
        // The fan coil dialog edits the fan coil through its model; on cancel the model puts the
        // fan coil back as the dialog found it.
        [Fact]
        public void CancellingTheFanCoilDialogRestoresTheFanCoil()
        {
            TTFanCoil fanCoil = new TTFanCoil("Office", 3, 1, FanControlType.FCU2Pipe, FanSupportedSpeeds.TwoSteps);
            fanCoil.FunctionSetList.Add(0, new TTFncSet(1, 12, 1));
            fanCoil.FunctionSetList.Add(1, new TTFncSet(1, 13, 1));
            TTFanCoilModel model = new TTFanCoilModel(fanCoil);

            model.Name = "Meeting room";
            model.ControlType = (int)FanControlType.FCU4Pipe;
            model.SupportedSpeeds = (int)FanSupportedSpeeds.ThreeSteps;
            model.SwitchOnDelay = new DateTime(2000, 1, 1, 0, 2, 30);
            model.SwitchOffDelay = new DateTime(2000, 1, 1, 0, 0, 10);
            model.ValveProtection = false;
            model.Modes.First().ModeEnabled = false;
            fanCoil.FunctionSetList[1].Load = 14;
            Assert.Equal(150, model.SwitchOnDelay.Minute * 60 + model.SwitchOnDelay.Second);
            Assert.False(fanCoil.SupportsMode(95));

            model.RestoreModelState();

            Assert.Equal("Office", fanCoil.Name);
            Assert.Equal(FanControlType.FCU2Pipe, fanCoil.VentilationControlType);
            Assert.Equal(FanSupportedSpeeds.TwoSteps, fanCoil.SupportedFanSpeeds);
            Assert.Equal(new DateTime(2000, 1, 1, 0, 0, 30), model.SwitchOnDelay);
            Assert.Equal(new DateTime(2000, 1, 1, 0, 1, 30), model.SwitchOffDelay);
            Assert.True(model.ValveProtection);
            Assert.True(fanCoil.SupportsMode(95));
            Assert.Equal(new short[] { 12, 13 }, fanCoil.FunctionSetList.Values.Select(fs => fs.Load));
        }

        // The motor function dialog shows one function set per set the type uses, with its text;
        // only the types with a separate up and down have a run time per direction.
        [Theory]
        [InlineData(MotorFunctionTypes.START_STOP, "Start/stop|||False")]
        [InlineData(MotorFunctionTypes.UP_DOWN, "Up|Down||True")]
        [InlineData(MotorFunctionTypes.UP_DOWN_STOP, "Up|Down|Stop|True")]
        public void TheMotorFunctionDialogShowsTheSetsOfTheType(MotorFunctionTypes type, string shown)
        {
            TTMotorFunctionModel model = new TTMotorFunctionModel(new TTMotorFnc("Gate", 1, 4));

            model.MotorFunctionType = type;

            Assert.Equal(shown, string.Join("|",
                model.Function1Visible ? model.Function1Text : "",
                model.Function2Visible ? model.Function2Text : "",
                model.Function3Visible ? model.Function3Text : "",
                model.SupportsDoubleRuntime));
        }
    }
}
