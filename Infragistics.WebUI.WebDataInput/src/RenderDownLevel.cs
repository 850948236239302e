using System.Web.UI;
using Infragistics;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// For internal use. Renders the HTML for the editor when used in a downlevel browser.
	/// </summary>
	internal class RenderDownLevel : RendererBase
	{
		internal WebTextEdit owner;

		internal RenderDownLevel(WebTextEdit owner) : base()
		{
			this.owner = owner;
		}

		/// <summary>
		/// For internal use. Writes out the complete HTML.
		/// </summary>
		/// <param name="o">HtmlTextWriter - the output target for the HTML</param>
		public override void VisitObjects(HtmlTextWriter o)
		{
			wl();

			// Plain input with no client script, for browsers that get the downlevel rendering.
			iw(owner.PasswordMode ? "<input type=\"password\"" : "<input type=\"text\"");

			string tmp = WebTextEdit.ToElementValue(owner.GetClientText());
			if (tmp.Length > 0)
			{
				w(" value=\"");
				w(tmp);
				w("\"");
			}

			tmp = owner.ToolTip;
			// Section 508 mode always writes a title, falling back to Text when no ToolTip is set.
			if (tmp.Length > 0 || owner.Section508Compliant)
			{
				if (tmp.Length == 0)
					tmp = owner.Text;
				w(" title=\"");
				w(WebTextEdit.ToElementValue(tmp));
				w("\"");
			}

			w(" id=\"");
			w(owner.htmlID);
			w("\" name=\"");
			w(owner.htmlID);
			w("\"");

			if (owner.ReadOnly) w(" readonly");
			if (!owner.Enabled) w(" disabled");
			// Zero is the default tab order, so the attribute is omitted.
			if (0 != owner.TabIndex) 
			{
				w(" tabindex=\"");
				w(owner.TabIndex.ToString());
				w("\"");
			}

			wl(">");
		}
	}
}
