/*
 * Event arguments that carry one object of any type, possibly null, set by the constructor, to
 * handlers.
 */
using System;

namespace be.cyladex.prosoft.forms.CustomEventArgs {
    public class PassThroughEventArgs : EventArgs {
        public object DataObject { get; private set; }

        public PassThroughEventArgs(object dataObject) {
            DataObject = dataObject;
        }
    }
}
