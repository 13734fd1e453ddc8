/*
 * Base for button-like inputs that carry four function sets: short press, long press, and an extra
 * short and extra long set. The parameterless constructor chains to the full one, and both end in
 * Initialize, which Clone reuses after creating an instance of the runtime type. Derived types
 * override the virtual capability flags to say which options apply to them. The short and long
 * accessors read and replace the kort and lang fields directly.
 */
using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using System.Resources;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip
{
    public abstract class TTButton
    {
        /// <summary>
        /// kort holds the short-press functions and lang the long-press ones, as the
        /// getSFnc/getLFnc accessors and Initialize's mapping show.
        /// </summary>
        public TTFncSet kort = new TTFncSet();
        public TTFncSet lang = new TTFncSet();
        public TTFncSet ExtraShort { get; set; }
        public TTFncSet ExtraLong { get; set; }

        #region Virtual functions and properties
        public virtual Boolean IsTouchPanelButton { get { return false; } }
        public virtual Boolean IsDigitalInput { get { return false; } }
        public virtual Boolean HasButtonEnbable { get { return true; } }
        public virtual Boolean HasRemoteEnable { get { return true; } }
        public virtual Boolean HasEdgeTriggered { get { return true; } }
        public virtual Boolean HasInputInverted { get { return true; } }
        public virtual Boolean HasCoupleButton { get { return false; } }
        public virtual Boolean HasPulseCounter { get { return false; } }
        #endregion

        public String Comment { get; set; }
        public String EngravingTop { get; set; }
        public String EngravingBottom { get; set; }
        public virtual Boolean EnableButton { get; set; }
        public virtual Boolean EnableRemote { get; set; }
        public virtual Boolean Invert { get; set; }
        public virtual Boolean IsBistable { get; set; }


        /// <summary>
        /// Defaults are empty function sets and texts, remote and button enabled, not inverted and
        /// not bistable.
        /// </summary>
        public TTButton()
            : this(new TTFncSet(), new TTFncSet(), new TTFncSet(), new TTFncSet(), "", "", "", true, true, false, false)
        {
        }

        public TTButton(TTFncSet shortFnc, TTFncSet longFnc, TTFncSet shortExtra, TTFncSet longExtra, String comment, String engravingTop, String engravingBtm, Boolean enableRemote, Boolean enableBtn, Boolean invert, Boolean isBistable)
        {
            Initialize(shortFnc, longFnc, shortExtra, longExtra, comment, engravingTop, engravingBtm, enableRemote, enableBtn, invert, isBistable);
        }

        /// <summary>
        /// Assigns the arguments without copying them, so passed-in TTFncSet objects are shared
        /// with the caller; Clone passes cloned sets instead. Because it runs from the base
        /// constructor, the virtual property setters reach a derived override before that derived
        /// constructor's body has run.
        /// </summary>
        public void Initialize(TTFncSet shortFnc, TTFncSet longFnc, TTFncSet shortExtra, TTFncSet longExtra, String comment, String engravingTop, String engravingBtm, Boolean enableRemote, Boolean enableBtn, Boolean invert, Boolean isBistable)
        {
            this.kort = shortFnc;
            this.lang = longFnc;
            ExtraShort = shortExtra;
            ExtraLong = longExtra;
            this.Comment = comment;
            EngravingTop = engravingTop;
            EngravingBottom = engravingBtm;
            EnableRemote = enableRemote;
            EnableButton = enableBtn;
            Invert = invert;
            IsBistable = isBistable;
        }

        public int getSFnc()
        {
            return this.kort.mFnc;
        }

        public int getLFnc()
        {
            return this.lang.mFnc;
        }

        public TTFncSet getSFncSet()
        {
            return this.kort;
        }

        public TTFncSet getLFncSet()
        {
            return this.lang;
        }

        public void SetSFncSet(TTFncSet f)
        {
            this.kort = f;
        }

        public void SetLFncSet(TTFncSet f)
        {
            this.lang = f;
        }

        public String GetInfo()
        {
            // Calls Trim on Comment directly, so it expects Comment to be non-null.
            return this.Comment.Trim();
        }

        public String GetInfo(String interfaceName, int index)
        {
            // An empty or whitespace-only comment counts as missing, so interfaceName "Keypad" and
            // index 3 give "Keypad: Button 3"; a real comment is returned untrimmed.
            if (Comment != null && Comment.Trim().Length > 0)
                return Comment;
            else
                return interfaceName + ": Button " + index;
        }

        public String GetInfo(int index)
        {
            // The fallback label is a resource string followed by the index.
            ResourceManager rm = new ResourceManager("be.cyladex.resources.Resources.ListForm", typeof(ProsoftNames).Assembly);
            if (Comment != null && Comment.Trim().Length > 0)
                return Comment;
            else
                return rm.GetString("DIG_INP_NUMBER") + " " + index;
        }

        public TTButton Clone()
        {
            // Activator.CreateInstance needs a public parameterless constructor on the runtime
            // type. Initialize then overwrites that default instance, and String.Copy throws on a
            // null text, so all three texts must be set.
            TTButton clone = (TTButton)Activator.CreateInstance(GetType());
            clone.Initialize(kort.Clone(), lang.Clone(), ExtraShort.Clone(), ExtraLong.Clone(), String.Copy(Comment), String.Copy(EngravingTop), String.Copy(EngravingBottom), EnableRemote, EnableButton, Invert, IsBistable);
            return clone;
        }

        public virtual IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            // Returns a new list in the order short, long, extra short, extra long; the entries
            // are the live sets, not copies.
            List<TTFncSet> tmp = new List<TTFncSet>(){this.kort, this.lang, ExtraShort, ExtraLong};
            return tmp;
        }
    }
}
