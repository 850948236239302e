using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebDropDown
{
    /// <summary>
    /// JavaScript Event Registration.
    /// </summary>
    public class ClientSideEvents : IStateManager
    {
        /// <summary>
        /// The editor is named by a type string with its assembly reference, so this type needs no
        /// compile-time link to the design assembly. The name is resolved only when a designer asks
        /// for the editor.
        /// </summary>
        const string ClientSideEventEditor =
            "Infragistics.WebUI.Design.ClientSideEventEditor, " + AssemblyRef.InfragisticsDesignAssemblyRef;

        public ClientSideEvents()
        {
        }


        /// <summary>
        /// OverRide ToString
        /// </summary>
        public override string ToString()
        {
            // An empty string means the object itself shows no text wherever it is converted to a
            // string.
            return "";
        }


        /// <summary>
        /// Initializes the combo.
        /// </summary>
        /// <value>The initialize combo.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_InitializeCombo")] // "Linked function name or code to execute when the drop-down is loaded and initialized."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, oEvent")]
        public string InitializeCombo
        {
            get
            {
                // The key is the property name. Renaming it would orphan any value saved under the
                // old key on an earlier request.
                object o = ViewState["InitializeCombo"];
                // A missing entry yields the empty string, which matches DefaultValue(""), so an
                // unset event reads as the default rather than null.
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                // Only this setter writes the key, and it takes a string, so the cast in the
                // getter holds for values stored through it.
                ViewState["InitializeCombo"] = value;
            }
        }



        /// <summary>
        /// Value changed.
        /// </summary>
        /// <value>The value changed.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_ValueChanged")] //"Linked function name or code to execute when the value on the drop-down is changed."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, newValue, oEvent")]
        public string ValueChanged
        {
            get
            {
                object o = ViewState["ValueChanged"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["ValueChanged"] = value;
            }
        }




        /// <summary>
        /// Text changed.
        /// </summary>
        /// <value>The text changed.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_TextChanged")] // "Linked function name or code to execute when the text on the drop-down is changed.
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, newText, oEvent")]
        public string TextChanged
        {
            get
            {
                object o = ViewState["TextChanged"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["TextChanged"] = value;
            }

        }



        /// <summary>
        /// Before drop down.
        /// </summary>
        /// <value>The before drop down.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeDropDown")] // " Linked function name or code to execute before the drop-down appears."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, dropDownPanel, oEvent")]
        public string BeforeDropDown
        {
            get
            {
                object o = ViewState["BeforeDropDown"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["BeforeDropDown"] = value;
            }

        }



        /// <summary>
        /// After drop down.
        /// </summary>
        /// <value>The after drop down.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_AfterDropDown")] //"Linked function name or code to execute after the drop-down appears."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, dropDownPanel, oEvent")]
        public string AfterDropDown
        {
            get
            {
                object o = ViewState["AfterDropDown"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["AfterDropDown"] = value;
            }

        }



        /// <summary>
        /// Edit key down.
        /// </summary>
        /// <value>The edit key down.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_EditKeyDown")] //"Linked function name or code to execute when the edit portion of the drop-down detects a Key Down event."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, keyCode, oEvent")]
        public string EditKeyDown
        {
            get
            {
                object o = ViewState["EditKeyDown"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["EditKeyDown"] = value;
            }

        }



        /// <summary>
        /// Edit key up.
        /// </summary>
        /// <value>The edit key up.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_EditKeyUp")] // "Linked function name or code to execute when the edit portion of the drop-down detects a Key Up event."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, keyCode, oEvent")]
        public string EditKeyUp
        {
            get
            {
                object o = ViewState["EditKeyUp"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["EditKeyUp"] = value;
            }

        }



        /// <summary>
        /// Before close up.
        /// </summary>
        /// <value>The before close up.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_BeforeCloseUp")] // "Linked function name or code to execute before the drop-down closes."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, dropDownPanel, oEvent")]
        public string BeforeCloseUp
        {
            get
            {
                object o = ViewState["BeforeCloseUp"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["BeforeCloseUp"] = value;
            }

        }



        /// <summary>
        /// After close up.
        /// </summary>
        /// <value>The after close up.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientSideEvents_P_AfterCloseUp")] //"Linked function name or code to execute after the drop-down closes."
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [ClientSideEventArguments("oDropDown, dropDownPanel, oEvent")]
        public string AfterCloseUp
        {
            get
            {
                object o = ViewState["AfterCloseUp"];
                if (o == null)
                    return "";
                else
                    return (string)o;
            }
            set
            {
                ViewState["AfterCloseUp"] = value;
            }

        }



        #region ViewState Managemnet

        /// <summary>
        /// Gets the view state.
        /// </summary>
        /// <value>The view state.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected StateBag ViewState
        {

            get
            {
                // The bag is created lazily, so an instance whose events are never read or set
                // carries no state.
                if (_viewState == null)
                {
                    // StateBag(false) makes keys case-sensitive, so each property's key must match
                    // its spelling exactly, both here and in any view state saved on an earlier
                    // request.
                    _viewState = new StateBag(false);
                    // A bag created after TrackViewState has run must start tracking at once.
                    // Otherwise values set now would not be marked dirty and would be lost from
                    // the saved state.
                    if (_isTrackingViewState)
                        ((IStateManager)_viewState).TrackViewState();
                }
                return _viewState;
            }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is tracking view state.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is tracking view state; otherwise, <c>false</c>.
        /// </value>
        bool IStateManager.IsTrackingViewState
        {
            get { return _isTrackingViewState; }
        }

        /// <summary>
        /// Loads the view state.
        /// </summary>
        /// <param name="savedState">State of the saved.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void LoadViewState(object savedState)
        {
            // A null saved state means nothing was stored, so skipping it avoids creating the bag
            // needlessly.
            if (savedState != null)
            {
                ((IStateManager)ViewState).LoadViewState(savedState);
            }
        }


        /// <summary>
        /// Saves the view state.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual object SaveViewState()
        {
            // Reading ViewState here would create an empty bag. Checking the field keeps an
            // untouched instance from allocating one just to save nothing.
            if (_viewState != null)
            {
                return ((IStateManager)_viewState).SaveViewState();
            }
            // Null stands for "nothing to save", and LoadViewState skips a null value on the next
            // request.
            return null;
        }


        /// <summary>
        /// Tracks the view state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void TrackViewState()
        {
            // The flag is set even when no bag exists yet, so that the ViewState getter can start
            // tracking on a bag it creates later.
            _isTrackingViewState = true;
            // With no bag yet there is nothing to forward to, and the getter covers the later
            // case.
            if (_viewState != null)
            {
                ((IStateManager)_viewState).TrackViewState();
            }
        }


        /// <summary>
        /// This starts false until the owner calls TrackViewState. Values set before then are not
        /// recorded as changes to save.
        /// </summary>
        bool _isTrackingViewState = false;
        StateBag _viewState = null;

        #endregion // ViewState Management


    }
}
