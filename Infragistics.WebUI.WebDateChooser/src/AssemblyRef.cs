/// <summary>
/// Holds compile-time string constants: a resource base name, plus strong-named assembly and type
/// references for a designer, a design assembly and a style editor. Because they are constants,
/// they can serve as attribute arguments where a type must be named by its assembly-qualified
/// string.
/// </summary>
internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.WebUI.WebSchedule.strings";
	public const string Designer = "Infragistics.WebUI.WebSchedule.Design.WebDateChooserDesigner, Infragistics.WebUI.WebDateChooser.v4.3.Design, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string DesignerAssembly = "Infragistics.WebUI.WebDateChooser.v4.3.Design, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string InfragisticsDesignAssemblyRef = "Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	public const string StyleEditor = "Infragistics.WebUI.Design.StyleEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
}
