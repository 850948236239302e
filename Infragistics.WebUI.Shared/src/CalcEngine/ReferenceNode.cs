namespace Infragistics.WebUI.CalcEngine
{
	/// <summary>
	/// A reference node for ultra calc (from a graphical interpretation of the underlying references).
	/// </summary>
	public class ReferenceNode
	{
		private IUltraCalcReference reference = null;
		/// <summary>
		/// A null array means the node has no children; the setter stores the caller's array
		/// without copying.
		/// </summary>
		private ReferenceNode[] childReferences = null;
		private bool isDataReference = false;
		private string displayName = null;
		/// <summary>
		/// A node built without an explicit type is a Control node.
		/// </summary>
		private ReferenceNodeType referenceNodeType = ReferenceNodeType.Control;

		/// <summary>
		/// The reference of this node.
		/// </summary>
		public IUltraCalcReference Reference
		{
			get { return reference; }
			set { reference = value; }
		}

		/// <summary>
		/// Reference nodes children.
		/// </summary>
		public ReferenceNode[] ChildReferences
		{
			get { return childReferences; }
			set { childReferences = value; }
		}

		/// <summary>
		/// Whether this reference is a data reference (i.e. does this reference actually refer to an underlying data source).
		/// </summary>
		public bool IsDataReference
		{
			get { return isDataReference; }
			set { isDataReference = value; }
		}

		/// <summary>
		/// An alternative name to display in a tree view when displaying this node.
		/// </summary>
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		/// <summary>
		/// Read only property for determining the display name that will be displayed for this reference.
		/// </summary>
		public string DisplayNameResolved
		{
			get
			{
				// An explicit DisplayName wins over the reference's ElementName. When both the
				// name and the reference are null the result is null.
				if ( displayName != null )
				{
					return displayName;
				}
				if ( reference != null )
				{
					return reference.ElementName;
				}
				return null;
			}
		}

		/// <summary>
		/// A type to indicate what this reference is.
		/// </summary>
		public ReferenceNodeType ReferenceNodeType
		{
			get { return referenceNodeType; }
			set { referenceNodeType = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		public ReferenceNode()
		{
		}

		/// <summary>
		/// Constructs the reference node.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="childReferences"></param>
		/// <param name="isDataReference"></param>
		public ReferenceNode( IUltraCalcReference reference, ReferenceNode[] childReferences, bool isDataReference )
			: this( reference, childReferences, isDataReference, null )
		{
		}

		/// <summary>
		/// Constructs the reference node.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="childReferences"></param>
		/// <param name="isDataReference"></param>
		/// <param name="displayName"></param>
		public ReferenceNode( IUltraCalcReference reference, ReferenceNode[] childReferences, bool isDataReference, string displayName )
			: this( reference, childReferences, isDataReference, displayName, ReferenceNodeType.Control )
		{
		}

		/// <summary>
		/// Constructs the reference node.
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="childReferences"></param>
		/// <param name="isDataReference"></param>
		/// <param name="displayName"></param>
		/// <param name="referenceNodeType"></param>
		public ReferenceNode( IUltraCalcReference reference, ReferenceNode[] childReferences, bool isDataReference, string displayName, ReferenceNodeType referenceNodeType )
		{
			this.reference = reference;
			this.childReferences = childReferences;
			this.isDataReference = isDataReference;
			this.displayName = displayName;
			this.referenceNodeType = referenceNodeType;
		}
	}
}
