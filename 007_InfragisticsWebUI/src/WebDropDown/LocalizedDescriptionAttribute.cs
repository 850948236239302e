using System;
using System.ComponentModel;

namespace Infragistics.WebUI.WebDropDown
{
	/// <summary>
	/// A DescriptionAttribute whose argument is a resource name, looked up in WebSchedule.SR (the part's one resource) on first use.
	/// </summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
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
					string text = WebSchedule.SR.GetString( base.Description );
					if ( text != null )
						base.DescriptionValue = text;
				}
				return base.Description;
			}
		}
	}
}
