// Stand-in for the workflow server host's forms server (ALRARO.Forms): one forms instance per map
// instance, holding the form's XML data (as the host stores it) and the attachments saved on it.
// An attachment from Attachments.Add() joins the forms instance when it is saved.
using System.Collections;

namespace ALRARO.Forms
{
	/// <summary>
	/// The in-memory forms server.
	/// </summary>
	public class FormsServer
	{
		private static FormsServer _formsServer;
		private static readonly object _lock = new object();

		private int _lastID;
		private Hashtable _formsInstances = new Hashtable();

		private FormsServer()
		{
		}

		public static FormsServer GetFormsServer()
		{
			lock(_lock)
			{
				if(_formsServer == null)
					_formsServer = new FormsServer();
				return _formsServer;
			}
		}

		/// <summary>
		/// The forms instance of the map instance (made on first use).
		/// </summary>
		public FormsInstance GetFormsInstance(ALRARO.Workflow.MapInstance mapInstance)
		{
			lock(_lock)
			{
				FormsInstance formsInstance = _formsInstances[mapInstance.ID] as FormsInstance;
				if(formsInstance == null)
				{
					formsInstance = new FormsInstance(++_lastID);
					_formsInstances.Add(mapInstance.ID, formsInstance);
				}
				return formsInstance;
			}
		}
	}

	/// <summary>
	/// The form data and attachments of one map instance.
	/// </summary>
	public class FormsInstance
	{
		private int _id;
		private string _xmlData = "<attributeGroupInstances />";
		private Attachments _attachments = new Attachments();

		internal FormsInstance(int id)
		{
			_id = id;
		}

		public int ID
		{
			get { return _id; }
		}

		public Attachments Attachments
		{
			get { return _attachments; }
		}

		public string GetXMLData()
		{
			return _xmlData;
		}

		public void SetXMLData(string xmlData)
		{
			_xmlData = xmlData;
		}
	}

	/// <summary>
	/// The saved attachments of a forms instance.
	/// </summary>
	public class Attachments : CollectionBase
	{
		/// <summary>
		/// A new attachment of this forms instance; it is kept when saved.
		/// </summary>
		public Attachment Add()
		{
			return new Attachment(this);
		}

		internal void Keep(Attachment attachment)
		{
			if(!List.Contains(attachment))
				List.Add(attachment);
		}
	}

	/// <summary>
	/// A file attached to a forms instance.
	/// </summary>
	public class Attachment
	{
		private Attachments _owner;
		private byte[] _content;
		private string _description;
		private string _fileName;
		private string _mimeType;

		internal Attachment(Attachments owner)
		{
			_owner = owner;
		}

		public byte[] Content
		{
			get { return _content; }
			set { _content = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		public string MimeType
		{
			get { return _mimeType; }
			set { _mimeType = value; }
		}

		public void Save()
		{
			_owner.Keep(this);
		}
	}
}
