using System;
using System.ComponentModel;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// A DescriptionAttribute whose argument is a resource name, looked up in SR on first use (the
	/// WebDropDown namespace names it too).
	/// </summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded = false;

		public LocalizedDescriptionAttribute(string description) : base( description ) {}

		public override string Description
		{
			get
			{
				if ( !this.loaded )
				{
					this.loaded = true;
					// A name the resource lacks keeps the name itself as the text.
					string text = SR.GetString( base.Description );
					if ( text != null )
						base.DescriptionValue = text;
				}
				return base.Description;
			}
		}
	}
}
