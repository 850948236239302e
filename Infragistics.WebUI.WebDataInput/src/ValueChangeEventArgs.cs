/*
 * Event data carrying a new value and the value it replaces, both typed as object. Cancel starts
 * false, and handlers may set it.
 */
namespace Infragistics.WebUI.WebDataInput {
	public class ValueChangeEventArgs : System.EventArgs {
		private object	oldValue;
		private object	value;
		private bool	cancel = false;

		internal ValueChangeEventArgs( object value, object oldValue ) {
			this.oldValue = oldValue;
			this.value = value;
		}

		public object OldValue {
			get { return this.oldValue; }
		}

		public object Value {
			get { return this.value; }
		}

		public bool Cancel {
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}
}
