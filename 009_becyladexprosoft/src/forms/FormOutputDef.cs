using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.prosoft.Classes;
using be.cyladex.prosoft.forms.gui.Attributes;
using be.cyladex.prosoft.forms.IInterfaces;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Makes (key -1) or edits an output interface of a kind: its name, its outputs (a row each
    /// with name, room and icon; at most 16 shown) and the options of the output picked, in the
    /// options panel made for its output type ([OutputOptions]: the panel named for the
    /// interface's kind, else the default panel of the type). A new interface takes the first
    /// free output address of the central unit and the first free output numbers, and gets the
    /// number of outputs chosen of the type its kind has (relays, dimmers, motors, or fans with
    /// their fan functions); the TDS13610 dimmer part brings its relay part at the next address.
    /// The edit is made on a copy, which OK stores in the table under the interface's address.
    /// </summary>
    public partial class FormOutputDef : Form
    {
        private const int GROUP_RELAYS = 11;
        private const int GROUP_MOTORS = 12;
        private const int GROUP_DIMMERS = 13;
        private const int KIND_CEILING_FAN = 203;
        private const int KIND_FAN_COIL = 205;
        private const int KIND_POWER_FET = 156;
        private const int KIND_POWER_FET_2 = 158;
        private const int DEFAULT_OUTPUT_COUNT = 8;
        private const int DEFAULT_MOTOR_COUNT = 4;
        private const int DEFAULT_FAN_COUNT = 1;
        private const int FAN_COIL_FUNCTION = 22;

        private readonly FormList mFormList;
        private readonly int mKind;
        private readonly int mKey;
        private readonly CentralUnit mCentralUnit;
        private readonly OutputInterface mInterface;
        private OutputInterface mRelayPart;
        private TTInterfaceScreenPart mOptions;

        public FormOutputDef(int kind, int key, FormList formList, CentralUnit centralUnit)
        {
            InitializeComponent();
            mFormList = formList;
            mKind = kind;
            mKey = key;
            mCentralUnit = centralUnit;
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;

            if (key == -1)
            {
                BusAdres address = table.GetNextIOAdress(centralUnit, true);
                if (address == null)
                    throw new InvalidOperationException(formList.Rsm.GetString("msbText2"));
                int[] starts = table.GetNextOLatch(kind, address.CentralUnit);
                mInterface = new OutputInterface(new ShortNames().IntShort[kind].Trim() + " " + address.ToString(true), kind, address, starts[0], starts[1], starts[2], starts[3]);
                nudCount.Value = GetDefaultCount();
                nudCount.Enabled = HasVariableOutputs();
                CreateOutputs((int)nudCount.Value);
                nudCount.ValueChanged += (sender, e) =>
                {
                    CreateOutputs((int)nudCount.Value);
                    ShowOutputs();
                };
            }
            else
            {
                mInterface = (OutputInterface)table.ointerfaces[key].Clone();
                lblCount.Visible = nudCount.Visible = false;
            }

            Text = new ShortNames().IntShort[kind].Trim() + " - TDS" + mInterface.getTDS(table);
            txbName.Text = mInterface.Name;
            lblAddressValue.Text = mInterface.Address.ToString(true);
            outputLoadList1.SetTTInterface(mInterface.Kind);
            outputLoadList1.PropertyChanged += OutputLoadList_PropertyChanged;
            ShowOutputs();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += (sender, e) => Close();
        }

        private List<int> Groups
        {
            get { return ProsoftClass.GetListGroup(mKind); }
        }

        private bool IsFanInterface
        {
            get { return mKind == KIND_CEILING_FAN || mKind == KIND_FAN_COIL; }
        }

        /// <summary>
        /// The parts of the TDS13610 have their eight channels fixed.
        /// </summary>
        private bool HasVariableOutputs()
        {
            return mInterface.Kind != Interfaces.TWIN_DIMMER && mInterface.Kind != Interfaces.I31_DI4_DIG_OUT;
        }

        private int GetDefaultCount()
        {
            if (IsFanInterface)
                return DEFAULT_FAN_COUNT;
            if (Groups.Contains(GROUP_MOTORS))
                return DEFAULT_MOTOR_COUNT;
            return DEFAULT_OUTPUT_COUNT;
        }

        /// <summary>
        /// Gives a new interface count outputs of the type of its kind, numbered on from its start
        /// numbers.
        /// </summary>
        private void CreateOutputs(int count)
        {
            if (!HasVariableOutputs())
                return;
            byte cen = (byte)mInterface.Address.CentralUnit;
            mInterface.mRelays.Clear();
            mInterface.mDimmers.Clear();
            mInterface.mMotors.Clear();
            mInterface.mFans.Clear();
            // Fans are fan functions (ventilation 19, fan coil 22): they take free numbers of
            // their function.
            short[] fanLoads = IsFanInterface
                ? WorkspaceContext.Current.DoipTableManager.DoipTable.GetNextFunctionAdresses(mKind == KIND_CEILING_FAN ? (int)Functions.Ventilation : FAN_COIL_FUNCTION, cen, count)
                : null;
            for (int i = 0; i < count; i++)
            {
                if (IsFanInterface)
                {
                    short load = fanLoads[i];
                    string name = mKind == KIND_CEILING_FAN ? "Fan " + load : "Fan coil " + load;
                    TTMultiSpeedFanBase fan = mKind == KIND_CEILING_FAN ? (TTMultiSpeedFanBase)new TTVentilation(name, load, cen) : new TTFanCoil(name, load, cen);
                    // The fan's first function set switches a relay of the interface: the reader
                    // finds the fan's interface through that relay.
                    short relay = (short)(mInterface.mRelStart + i);
                    mInterface.mRelays.Add(i, new TTRelay("", 0, 0, cen, relay, 0));
                    fan.FunctionSetList.Add(1, new TTFncSet((byte)Functions.RELAY, relay, cen));
                    mInterface.mFans.Add(load, fan);
                }
                else if (Groups.Contains(GROUP_MOTORS))
                {
                    TTMotor motor = TTMotor.CreateMotor(mInterface.Kind);
                    motor.Centrale = cen;
                    motor.Load = (short)(mInterface.mMotStart + i);
                    motor.SetMotorIndexOnInterface(i);
                    mInterface.mMotors.Add(i, motor);
                }
                else if (Groups.Contains(GROUP_DIMMERS))
                {
                    short load = (short)(mInterface.mDimStart + i);
                    TTDimmer dimmer = mKind == KIND_POWER_FET || mKind == KIND_POWER_FET_2
                        ? new TTPowerFetDimmer("", 0, 0, cen, load, 0, false, 0)
                        : new TTDimmer("", 0, 0, cen, load, 0, false, 0);
                    mInterface.mDimmers.Add(i, dimmer);
                }
                else
                    mInterface.mRelays.Add(i, new TTRelay("", 0, 0, cen, (short)(mInterface.mRelStart + i), 0));
            }
        }

        /// <summary>
        /// The outputs in the order of the interface: relays, dimmers, motors, fans (the relays of
        /// a fan interface are its fans').
        /// </summary>
        private List<TTOutput> GetOutputs()
        {
            List<TTOutput> outputs = new List<TTOutput>();
            if (!IsFanInterface)
                outputs.AddRange(mInterface.mRelays.OrderBy(o => o.Key).Select(o => (TTOutput)o.Value));
            outputs.AddRange(mInterface.mDimmers.OrderBy(o => o.Key).Select(o => (TTOutput)o.Value));
            outputs.AddRange(mInterface.mMotors.OrderBy(o => o.Key).Select(o => (TTOutput)o.Value));
            outputs.AddRange(mInterface.mFans.Values.Cast<TTOutput>());
            return outputs;
        }

        private void ShowOutputs()
        {
            List<TTOutput> outputs = GetOutputs().Take(outputLoadList1.MaximumLoadCount).ToList();
            outputLoadList1.LoadCount = Math.Max(1, outputs.Count);
            // The rows past the outputs are hidden and keep what they held: a row needs an output.
            outputLoadList1.SetOutputs(Enumerable.Range(0, outputs.Count).ToDictionary(i => i, i => outputs[i]));
            ShowOptions(outputs.FirstOrDefault());
        }

        private void OutputLoadList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActiveOutput")
                ShowOptions(outputLoadList1.ActiveOutput);
        }

        /// <summary>
        /// Puts the options panel of the output into the options area; none when its type has
        /// no panel.
        /// </summary>
        private void ShowOptions(TTOutput output)
        {
            Control old = mOptions as Control;
            if (old != null)
            {
                // The focus goes to the row picked first: removed while they hold it, the old
                // options would pass it on to another row, whose options would lie over these.
                if (old.ContainsFocus)
                    ActiveControl = outputLoadList1.ActiveOutputLoadItem;
                pnlOptions.Controls.Remove(old);
                old.Dispose();
            }
            mOptions = null;
            if (output == null)
                return;
            Type panelType = FindOptionsPanel(output.GetType(), mInterface.Kind);
            if (panelType == null)
                return;
            mOptions = (TTInterfaceScreenPart)Activator.CreateInstance(panelType);
            mOptions.TTinterface = mInterface;
            mOptions.DataModel = output;
            Control control = (Control)mOptions;
            control.Location = new System.Drawing.Point(6, 6);
            pnlOptions.Controls.Add(control);
            mOptions.OnActivation();
        }

        /// <summary>
        /// The options panel for the output type (or the nearest base type that has one): the one
        /// marked for the interface kind first, else the default one.
        /// </summary>
        private static Type FindOptionsPanel(Type outputType, Interfaces interfaceKind)
        {
            List<KeyValuePair<Type, OutputOptionsAttribute>> panels = new List<KeyValuePair<Type, OutputOptionsAttribute>>();
            foreach (Type type in typeof(FormOutputDef).Assembly.GetTypes())
            {
                if (!typeof(TTInterfaceScreenPart).IsAssignableFrom(type) || !typeof(Control).IsAssignableFrom(type) || type.IsAbstract)
                    continue;
                foreach (OutputOptionsAttribute attribute in type.GetCustomAttributes(typeof(OutputOptionsAttribute), false))
                    panels.Add(new KeyValuePair<Type, OutputOptionsAttribute>(type, attribute));
            }
            for (Type current = outputType; current != null && current != typeof(object); current = current.BaseType)
            {
                Type match = panels.Where(p => p.Value.OutputType == current && p.Value.HasInterfaceType && p.Value.InterfaceType == interfaceKind).Select(p => p.Key).FirstOrDefault()
                             ?? panels.Where(p => p.Value.OutputType == current && p.Value.IsDefault).Select(p => p.Key).FirstOrDefault();
                if (match != null)
                    return match;
            }
            return null;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Leaving the rows commits a name still being typed.
            okCancelPanel1.OKButton.Focus();
            if (txbName.Text.Trim().Length == 0)
            {
                TTMessageBox.Show(mFormList.Rsm.GetString("NAME_REQUIRED"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txbName.Focus();
                return;
            }
            mInterface.Name = txbName.Text.Trim();
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            int key = mInterface.Address.GetHashCode();
            if (mKey == -1)
            {
                if (mInterface.Kind == Interfaces.TWIN_DIMMER)
                {
                    // The relay part of the TDS13610 takes the next address.
                    BusAdres relayAddress = new BusAdres(mInterface.Address.CentralUnit, mInterface.Address.Autobus, mInterface.Address.AutobusAddress + 1);
                    if (!table.InterfaceFree(relayAddress.GetHashCode()))
                    {
                        TTMessageBox.Show(mFormList.Rsm.GetString("msbText2"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    int[] starts = table.GetNextOLatch((int)Interfaces.I31_DI4_DIG_OUT, relayAddress.CentralUnit);
                    mRelayPart = new OutputInterface(mInterface.Name, (int)Interfaces.I31_DI4_DIG_OUT, relayAddress, starts[0], 0, 0, 0);
                    table.ointerfaces.Add(relayAddress.GetHashCode(), mRelayPart);
                }
                table.ointerfaces.Add(key, mInterface);
            }
            else
            {
                table.ointerfaces.Remove(mKey);
                table.ointerfaces[key] = mInterface;
            }
            // The fans are fan functions too: the tables hold the same objects as the interface.
            foreach (KeyValuePair<int, TTMultiSpeedFanBase> fan in mInterface.mFans)
            {
                if (fan.Value is TTVentilation)
                    table.ventfncs[fan.Key] = (TTVentilation)fan.Value;
                else if (fan.Value is TTFanCoil)
                    table.fanCoilFunctions[fan.Key] = (TTFanCoil)fan.Value;
            }
            FunctionEditorSupport.Finish(mFormList, key);
            Close();
        }
    }
}
