using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.forms.gui.Attributes;
using be.cyladex.prosoft.forms.IInterfaces;

namespace be.cyladex.prosoft.forms.gui.OutputOptions
{
    /// <summary>
    /// User control used to configure a output of type TTPowerFetDimmer.
    /// </summary>
    [OutputOptions(typeof(TTPowerFetDimmer), true)]
    public partial class DefaultPowerFetDimmerOptions : UserControl, TTInterfaceScreenPart
    {
        private TTPowerFetDimmer _powerFetDimmer;
        private MinDimLevelSupport _minimumDimLevelSupportType;

        private bool skipEdgeChange = false;
        private bool skipCurveChange = false;
        private bool skipLampChange = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultPowerFetDimmerOptions()
        {
            InitializeComponent();
            FillCmbLampTypes();
            FillCmbCurveTypes();
            OnMinimumDimLevelSupportTypeChanged();
        }

        #region Properties

        /// <summary>
        /// The TTInterface of the currently active page.
        /// </summary>
        public Interface TTinterface { get; set; }

        /// <summary>
        /// The data model of the user control (Output)
        /// </summary>
        public Object DataModel
        {
            get { return PowerFetDimmer; }
            set
            {
                if (value is TTPowerFetDimmer)
                {
                    PowerFetDimmer = (TTPowerFetDimmer)value;
                }
                else
                {
                    throw new InvalidCastException(String.Format("Data model must by an instance of {0}", "TTPowerFetDimmer"));
                }
            }
        }

        /// <summary>
        /// Indication whether the min. dim level is based on the dip switches, the curve type and the edge type (yes) or merely on the curve type (no)
        /// </summary>
        private MinDimLevelSupport MinimumDimLevelSupportType
        {
            get { return _minimumDimLevelSupportType; }
            set
            {
                if (value == _minimumDimLevelSupportType)
                {
                    return;
                }

                _minimumDimLevelSupportType = value;
                OnMinimumDimLevelSupportTypeChanged();
            }
        }

        /// <summary>
        /// The resource manager containing the images for the difference curve types.
        /// </summary>
        private ResourceManager PictureResource { get; set; }

        /// <summary>
        /// The power FET dimmer currently being edited by this user control.
        /// </summary>
        public TTPowerFetDimmer PowerFetDimmer
        {
            get { return _powerFetDimmer; }
            set
            {
                if (ReferenceEquals(value, _powerFetDimmer))
                {
                    return;
                }

                BeforePowerFetDimmerChange();
                _powerFetDimmer = value;
                AfterPowerFetDimmerChange();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets fired when the parent of the user control is activated.
        /// </summary>
        public void OnActivation(params Object[] paramaterObject)
        {
        }

        /// <summary>
        /// Gets fired after a power FET dimmer has been assigned to this user control.
        /// </summary>
        private void AfterPowerFetDimmerChange()
        {
            if (PowerFetDimmer == null)
            {
                return;
            }

            try
            {
                skipLampChange = true;
                skipEdgeChange = true;
                skipCurveChange = true;

                if (PowerFetDimmer.LampTypeId > 0)
                {
                    cmbLampType.SelectedItem = (from x in cmbLampType.Items.OfType<ResourceCmbObjectT<LampType>>() where x.DataObject.Id == PowerFetDimmer.LampTypeId select x).FirstOrDefault();
                }
                else
                {
                    cmbLampType.SelectedItem = null;
                }

                // load curvetype
                if (PowerFetDimmer.CurveType != null)
                {
                    cmbAdvCurveType.SelectedItem = (from x in cmbAdvCurveType.Items.OfType<ResourceCmbObjectT<CurveType>>() where x.DataObject.Id == PowerFetDimmer.CurveType.Id select x).FirstOrDefault();
                }
                else
                {
                    cmbAdvCurveType.SelectedItem = null;
                }

                #region edgetype

                // edgetype unknown?
                if (PowerFetDimmer.EdgeType == EdgeType.EdgeNone)
                {
                    rbLeadingEdge.Checked = false;
                    rbTrailingEdge.Checked = false;
                }
                else if (PowerFetDimmer.EdgeType == EdgeType.EdgeLeading)
                {
                    rbLeadingEdge.Checked = true;
                }
                else if (PowerFetDimmer.EdgeType == EdgeType.EdgeTrailing)
                {
                    rbTrailingEdge.Checked = true;
                }

                #endregion

                #region lamptype

                if (cmbLampType.SelectedItem != null)
                {
                    ResourceCmbObjectT<LampType> lampType = cmbLampType.SelectedItem as ResourceCmbObjectT<LampType>;
                    if (lampType != null)
                    {
                        LampType selectedLampType = lampType.DataObject;

                        if (selectedLampType != null)
                        {
                            if (selectedLampType.LampTypeSettings != null)
                            {
                                // curvetype fixed?
                                if (selectedLampType.LampTypeSettings.IsCurveTypeFixed)
                                {
                                    cmbAdvCurveType.Enabled = false;
                                }
                                else
                                {
                                    cmbAdvCurveType.Enabled = true;
                                }

                                // edge fixed?
                                if (selectedLampType.LampTypeSettings.IsEdgeTypeFixed)
                                {
                                    rbLeadingEdge.Enabled = false;
                                    rbTrailingEdge.Enabled = false;
                                }
                                else
                                {
                                    rbLeadingEdge.Enabled = true;
                                    rbTrailingEdge.Enabled = true;
                                }
                            }
                        }
                    }
                }

                #endregion
            }
            finally
            {
                skipCurveChange = false;
                skipEdgeChange = false;
                skipLampChange = false;
            }

            // no lamptype assigned? --> assign default lamp type
            if (cmbLampType.SelectedItem == null)
            {
                cmbLampType.SelectedItem = (from x in cmbLampType.Items.OfType<ResourceCmbObjectT<LampType>>() where x.DataObject.IsDefault == true select x).FirstOrDefault();
            }

            nudMinDimLevel.Value = (decimal)PowerFetDimmer.GetMinimumDimValue(MinimumDimLevelSupportType);
        }

        /// <summary>
        /// Gets fired before the poewr FET dimmer assigned to this user control changes. 
        /// </summary>
        private void BeforePowerFetDimmerChange()
        {

        }

        /// <summary>
        /// Fills <see cref="cmbLampType"/> with the possible lamp types.
        /// </summary>
        private void FillCmbLampTypes()
        {
            cmbLampType.ClearItems();

            int selID = 0;
            foreach (LampType lampType in WorkspaceContext.Current.DoipTableManager.LampTypeService.GetLampTypes())
            {
                cmbLampType.Items.Add(new ResourceCmbObjectT<LampType>(selID, lampType.Description, lampType, WorkspaceContext.Current.TranslationResourceService));
                selID++;
            }
        }

        /// <summary>
        /// Fills <see cref="cmbAdvCurveType"/> with the possible curve types.
        /// </summary>
        private void FillCmbCurveTypes()
        {
            cmbAdvCurveType.Items.Clear();

            int selID = 0;
            foreach (CurveType curveType in WorkspaceContext.Current.DoipTableManager.CurveTypeService.GetCurveTypes().OrderBy(x => x.Order))
            {
                cmbAdvCurveType.Items.Add(new ResourceCmbObjectT<CurveType>(selID, curveType.Description, curveType, WorkspaceContext.Current.TranslationResourceService));
                selID += 1;
            }
        }

        /// <summary>
        /// Configures the user control according to the given minimum dim level support.
        /// </summary>
        /// <param name="minimumDimLevelSupportType">Whether the min. dim level is based on the dip switches, the curve type and the edge type (yes) or merely on the curve type (no)</param>
        public void SetMinDimLevelSupportType(MinDimLevelSupport minimumDimLevelSupportType)
        {
            MinimumDimLevelSupportType = minimumDimLevelSupportType;
        }

        /// <summary>
        /// Sets the resource manager that should be used to load the images for the different curve types.
        /// </summary>
        /// <param name="pictureResourceManager">The resource manager containing the images for the different curve types.</param>
        public void SetPictureResource(ResourceManager pictureResourceManager)
        {
            PictureResource = pictureResourceManager;
        }

        /// <summary>
        /// Gets fired when an item of the adv. curve type combobox is drawn.
        /// </summary>
        /// <param name="sender">Sender (ignore).</param>
        /// <param name="ea">Event arguments.</param>
        private void cmbAdvCurveType_DrawItem(object sender, DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();

            try
            {
                if (ea.Index != -1)
                {
                    ResourceCmbObjectT<CurveType> cmbobj = cmbAdvCurveType.Items[ea.Index] as ResourceCmbObjectT<CurveType>;
                    if (cmbobj == null)
                    {
                        return;
                    }

                    CurveType curveType = cmbobj.DataObject;
                    if (curveType == null)
                    {
                        return;
                    }

                    ea.Graphics.DrawImage((Image)PictureResource.GetObject("curvetype" + curveType.Id), ea.Bounds.X, ea.Bounds.Y, ea.Bounds.Height, ea.Bounds.Height);
                    ea.Graphics.DrawString(cmbobj.ToString(), Font, Brushes.Black, new RectangleF(ea.Bounds.X + ea.Bounds.Height, ea.Bounds.Y, ea.Bounds.Width, ea.Bounds.Height));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Gets fired when the selection of the adv. curve type combobox changes.
        /// </summary>
        /// <param name="sender">Sender (ignore).</param>
        /// <param name="e">Event arguments.</param>
        private void cmbAdvCurveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (skipCurveChange)
            {
                return;
            }

            ResourceCmbObjectT<CurveType> cmbObject = cmbAdvCurveType.SelectedItem as ResourceCmbObjectT<CurveType>;
            if (cmbObject == null)
            {
                return;
            }

            // curvetype?
            CurveType curveType = cmbObject.DataObject;
            if (curveType == null)
            {
                return;
            }

            PowerFetDimmer.CurveType = curveType;
        }

        /// <summary>
        /// Gets fired when the selection of <see cref="cmbLampType"/> changes.
        /// </summary>
        /// <param name="sender">Sender (ignored).</param>
        /// <param name="e">Event arguments.</param>
        private void cmbLampType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (skipLampChange)
            {
                return;
            }

            ResourceCmbObjectT<LampType> cmbObject = cmbLampType.SelectedItem as ResourceCmbObjectT<LampType>;
            if (cmbObject == null)
            {
                return;
            }

            LampType lampType = cmbObject.DataObject;
            if (lampType == null)
            {
                return;
            }

            skipEdgeChange = true;
            skipCurveChange = true;

            try
            {
                PowerFetDimmer.LampTypeId = lampType.Id;
                if (lampType.LampTypeSettings == null)
                {
                    return;
                }

                PowerFetDimmer.CurveType = lampType.LampTypeSettings.CurveType;
                PowerFetDimmer.EdgeType = (EdgeType)lampType.LampTypeSettings.EdgeTypeId;
                PowerFetDimmer.MinimumDimLevel = lampType.LampTypeSettings.MinimumDimLevel;
                nudMinDimLevel.Value = (decimal)PowerFetDimmer.MinimumDimLevel;

                // also set curvetype
                cmbAdvCurveType.SelectedItem = (from x in cmbAdvCurveType.Items.OfType<ResourceCmbObjectT<CurveType>>() where PowerFetDimmer.CurveType != null && x.DataObject.Id == PowerFetDimmer.CurveType.Id select x).FirstOrDefault();

                // also set edge
                if (PowerFetDimmer.EdgeType == EdgeType.EdgeLeading)
                {
                    rbLeadingEdge.Checked = true;
                }
                else if (PowerFetDimmer.EdgeType == EdgeType.EdgeTrailing)
                {
                    rbTrailingEdge.Checked = true;
                }

                #region settings

                // curvetype fixed?
                if (lampType.LampTypeSettings.IsCurveTypeFixed)
                {
                    cmbAdvCurveType.Enabled = false;
                }
                else
                {
                    cmbAdvCurveType.Enabled = true;
                }

                // edge fixed?
                if (lampType.LampTypeSettings.IsEdgeTypeFixed)
                {
                    rbLeadingEdge.Enabled = false;
                    rbTrailingEdge.Enabled = false;
                }
                else
                {
                    rbLeadingEdge.Enabled = true;
                    rbTrailingEdge.Enabled = true;
                }

                #endregion
            }
            finally
            {
                skipEdgeChange = false;
                skipCurveChange = false;
            }
        }

        /// <summary>
        /// Gets fired when the user changes the <see cref="nudMinDimLevel"/> value. 
        /// </summary>
        /// <param name="sender">Sender (ignored).</param>
        /// <param name="e">Event arguments.</param>
        private void nudMinDimLevel_ValueChanged(object sender, EventArgs e)
        {
            PowerFetDimmer.SetMinimumDimValueInVolt(nudMinDimLevel.Value, MinimumDimLevelSupportType);
        }

        /// <summary>
        /// Gets fired when the visibility of <see cref="nudMinDimLevel"/> changes.
        /// </summary>
        /// <param name="sender">Sender (ignored).</param>
        /// <param name="e">Event arguments.</param>
        private void nudMinDimLevel_VisibleChanged(object sender, EventArgs e)
        {
            lblMinDimLevel.Visible = nudMinDimLevel.Visible;
        }

        /// <summary>
        /// Gets fired when the <see cref="MinimumDimLevelSupportType"/> changes.
        /// </summary>
        private void OnMinimumDimLevelSupportTypeChanged()
        {
            nudMinDimLevel.SetMinimumDimLevelType(MinimumDimLevelSupportType);
        }

        /// <summary>
        /// Gets fired when the user switches <see cref="rbLeadingEdge"/> on or off.
        /// </summary>
        /// <param name="sender">Sender (ignored).</param>
        /// <param name="e">Event arguments.</param>
        private void rbLeadingEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (skipEdgeChange)
            {
                return;
            }

            if (!rbLeadingEdge.Checked)
            {
                return;
            }

            PowerFetDimmer.EdgeType = EdgeType.EdgeLeading;
        }

        /// <summary>
        /// Gets fired when the user switches <see cref="rbTrailingEdge"/> on or off.
        /// </summary>
        /// <param name="sender">Sender (ignored).</param>
        /// <param name="e">Event arguments.</param>
        private void rbTrailingEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (skipEdgeChange)
            {
                return;
            }

            if (!rbTrailingEdge.Checked)
            {
                return;
            }

            PowerFetDimmer.EdgeType = EdgeType.EdgeTrailing;
        }
        #endregion
    }
}
