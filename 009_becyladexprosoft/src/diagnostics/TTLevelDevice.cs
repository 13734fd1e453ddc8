using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a load with a level (a dimmer, a tunable white function): a 0..100 % LabelSlider.
    /// Reports carry the raw dim value (0..255) in their first byte, shown as a percentage; moving
    /// the slider sends the raw value of the chosen percentage. The slider stays disabled until the
    /// first report and again after each change until the next one.
    /// </summary>
    abstract class TTLevelDevice : TTDiagDevice
    {
        private readonly int mSliderStyle;
        private LabelSlider mSlider;

        /// <param name="sliderStyle">The LabelSlider style, 2 (dimmer) or 220 (tunable white).</param>
        protected TTLevelDevice(string name, byte cen, int fnc, short ld, int sliderStyle, UpdateCallback callback)
            : base(name, cen, fnc, ld, TILE_HEIGHT, callback)
        {
            mSliderStyle = sliderStyle;
        }

        protected override int DrawDevice(Panel tile)
        {
            mSlider = new LabelSlider(mSliderStyle);
            mSlider.AutoSize = false;
            mSlider.Bounds = new Rectangle(0, 0, 200, 45);
            mSlider.TabStop = false;
            mSlider.Changed += new LabelSlider.SliderChanged(mSlider_Changed);
            tile.Controls.Add(mSlider);
            return 200;
        }

        protected override void ShowNoState()
        {
            mSlider.Enabled = false;
        }

        protected override void ShowState(byte[] data)
        {
            if (data.Length == 0)
            {
                ShowNoState();
                return;
            }
            // SetLabel enables a percentage slider again.
            mSlider.SetLabel(ProsoftClass.ConvertDimValToPerc(data[0]), 0);
            mSlider.IsInError = InError;
            mSlider.Refresh();
        }

        private void mSlider_Changed()
        {
            SendUpdate(new byte[] { (byte)ProsoftClass.ConvertPercToDimVal(mSlider.GetValue()) });
        }

        protected override void DisposeDevice()
        {
            mSlider = null;
        }
    }
}
