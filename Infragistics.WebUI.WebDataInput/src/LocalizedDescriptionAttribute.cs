/*
 * Description attribute whose constructor text is a resource key. On the first read of
 * Description, the key is replaced by its SR.GetString result, and the loaded flag stops later
 * reads from looking it up again.
 */
using System;
using System.ComponentModel;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Adds localization capabilities to the DescriptionAttribute class.
	/// </summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool loaded = false;
		public LocalizedDescriptionAttribute(string description): base( description ){}

		public override string Description 
		{
			get 
			{
				if (!this.loaded	)
				{
					this.loaded = true;
					base.DescriptionValue = SR.GetString(base.Description);
				}
				return base.Description;
			}
		}
	}
}
