namespace be.cyladex.nbtfile.usercontrols
{
    /// <summary>
    /// The situation a function selector fills its action and level lists for (FncSelector.GetView,
    /// from the parent function, index and option). The level lists word the same action
    /// differently per view: a push button toggles ("ON_OFF"/"OFF_OFF"), an edge-triggered input
    /// or a motion detector follows its contact, a clock line switches on or off.
    /// </summary>
    public enum Views
    {
        /// <summary>No parent context: the plain "ON"/"OFF" lists (the default branches).</summary>
        VIEW_NORMAL = 0,
        /// <summary>The load is driven directly (sensor outputs, parent 20 and 1000): level fixed at ON.</summary>
        VIEW_ONLINE = 1,
        /// <summary>The output follows a contact (edge-triggered input, motion detector): fixed levels.</summary>
        VIEW_OFFLINE = 2,
        /// <summary>A push button that toggles the load (short press of an interface input).</summary>
        VIEW_TOGGLE = 3,
        /// <summary>An item of a touch-screen list (input of an AURUS TFT panel).</summary>
        VIEW_LIST_TOGGLE = 4,
        /// <summary>A clock line (parent 69): levels ON and OFF.</summary>
        VIEW_SCHEDULE = 5,
        /// <summary>A motor function's own motors (parent 6): start/stop and position only.</summary>
        MOTORS = 6,
        /// <summary>A motor on a push button of a bus module.</summary>
        Module = 7,
        /// <summary>A motor on an icon of an AURUS TFT panel.</summary>
        Iconics = 8,
        /// <summary>Any function on an IR/RS232 code of an AV interface (IRSoft/AVSoft).</summary>
        IrRS232 = 9,
    }
}
