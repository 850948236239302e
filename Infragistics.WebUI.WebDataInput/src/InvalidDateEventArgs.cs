using System;

namespace Infragistics.WebUI.WebDataInput {
	/// <summary>
	/// Carries the parsed date parts of an invalid entry plus a DateTime the editor suggests in its
	/// place.
	/// </summary>
	public class InvalidDateEventArgs : System.EventArgs {
		private int[]	fields;
		private InvalidValueType type;
		private DateTime value = DateTime.MinValue;

		/// <summary>
		/// The array is kept as given, not copied; the accessors expect at least seven entries in
		/// the order year, month, day, hours, minutes, seconds, milliseconds.
		/// </summary>
		internal InvalidDateEventArgs( int[] fields, InvalidValueType type, DateTime value ) {
			this.fields = fields;
			this.type = type;
			this.value = value;
		}

		/// <summary>
		/// Each part accessor indexes the array directly, so a shorter array throws
		/// IndexOutOfRangeException.
		/// </summary>
		public int Year {
			get { return fields[0]; }
		}

		public int Month {
			get { return fields[1]; }
		}

		public int Day {
			get { return fields[2]; }
		}

		public int Hours {
			get { return fields[3]; }
		}

		public int Minutes {
			get { return fields[4]; }
		}

		public int Seconds {
			get { return fields[5]; }
		}

		public int Milliseconds {
			get { return fields[6]; }
		}

		/// <summary>
		/// Gets the suggested DateTime value to use where possible.
		/// </summary>
		public DateTime SuggestedValue {
			get { return this.value; }
		}

		/// <summary>
		/// Returns whether the values in the fields collection are or contain invalid values.
		/// </summary>
		public InvalidValueType Type {
			get { return this.type; }
		}
	}
}
