using System;

namespace Infragistics.WebUI.WebDropDown
{
    /// <summary>
	/// Available alignment options for DropDown controls
	/// </summary>
    public enum DropDownAlignment
    {
		/// <summary>
		/// Left of control border
		/// <seealso cref="P:Infragistics.WebUI.WebDropDown.WebDropDownBase.DropDownAlignment"/>
		/// </summary>
        Left        = 0,
        
		/// <summary>
		/// Center of control
		/// <seealso cref="P:Infragistics.WebUI.WebDropDown.WebDropDownBase.DropDownAlignment"/>
		/// </summary>
        Center      = 1,
        
		/// <summary>
		/// Right of control
		/// <seealso cref="P:Infragistics.WebUI.WebDropDown.WebDropDownBase.DropDownAlignment"/>
		/// </summary>
        Right       = 2
    }

	/// <summary>
	/// Enum representing the available Expand/Collapse Effects
	/// </summary>
    public enum ExpandEffectType
    {
		/// <summary>
		/// Zero is the default, so an unassigned effect reads as NotSet.
		/// </summary>
		NotSet				=0,

		Fade				=1,

		Iris				=2,

		Slide				=3,

		RandomDissolve		=4,

		GradientWipe		=5,

		Pixelate			=6

      }

    public enum PanelLayout
    {
		/// <summary>
		/// Automatic Positioning
		/// </summary>
        Auto	=0,

		/// <summary>
		/// Fixed Positioning
		/// </summary>
        Fixed	=1
    } 

   /// <summary>
   /// No access modifier, so this enum is internal to its assembly.
   /// </summary>
   enum StyleType { Default, Hover }
   
}
