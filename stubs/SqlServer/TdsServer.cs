// Stand-in for the SQL Server that 001's SQLRunner (SQLServerDatabase) talks to, which cannot be had here: it
// listens on 127.0.0.1 and speaks only as much TDS as Mono's SqlClient uses for SQLServerDatabase (pre-login
// without encryption, login, SQL batch, and sp_executesql with input parameters of the types int, bit, datetime and
// nvarchar and output parameters of the types bit, varchar, datetime and decimal). The work itself is done by
// SQLite (Mono.Data.Sqlite): the database named at login is the file <Database>.db in the data folder, made when
// missing. Scripts are SQLite's dialect, apart from "SET @x = expr" and "SELECT @x = expr[, @y = expr] [FROM ...]",
// which assign the batch's variables (from the last row); every other statement runs with the variables bound as
// parameters.
//   SqlServer.exe [port (1433)] [data folder (current folder)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
	/// <summary>
	/// A TDS listener handing the SQL it receives on to SQLite.
	/// </summary>
	public class TdsServer
	{
		// Collation sent at login and expected back on character parameters: LCID 0x0409, sort id 52 (code page 1252).
		private static readonly byte[] _collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private static readonly Encoding _codePage = Encoding.GetEncoding(1252);
		private readonly TcpListener _listener;
		private readonly string _dataFolder;

		public TdsServer(int port, string dataFolder)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_dataFolder = dataFolder;
		}

		/// <summary>The port listened on (the one given, or the free one picked for 0).</summary>
		public int Port
		{
			get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
		}

		public static void Main(string[] args)
		{
			TdsServer server = new TdsServer(args.Length > 0 ? int.Parse(args[0]) : 1433, args.Length > 1 ? args[1] : ".");
			server.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1:{0}, databases in {1}", server.Port, Path.GetFullPath(server._dataFolder));
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			_listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		private void Accept()
		{
			while(true)
			{
				TcpClient client = _listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		#region Session

		private void Serve(TcpClient client)
		{
			SqliteConnection database = null;
			try
			{
				NetworkStream stream = client.GetStream();
				byte type;
				byte[] message;
				while((message = ReadMessage(stream, out type)) != null)
				{
					MemoryStream reply = new MemoryStream();
					switch(type)
					{
						case 0x12: // PRELOGIN: version, encryption not supported, instance, thread id, no MARS
							reply.Write(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
								11, 0, 0, 0, 0, 0, 2, 0, 0 }, 0, 35);
							break;
						case 0x10: // LOGIN7: the database is at offset 68 of the login record
							string name = Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, 68), BitConverter.ToUInt16(message, 70) * 2);
							if(name == "")
							{
								name = "master";
							}
							database = new SqliteConnection("Data Source=" + Path.Combine(_dataFolder, name + ".db"));
							database.Open();
							WriteEnvChange(reply, 1, Unicode(name, true));
							WriteEnvChange(reply, 7, Concat(new byte[] { 5 }, _collation));
							byte[] program = Unicode("SqlServer", true);
							reply.WriteByte(0xAD);
							WriteUInt16(reply, 1 + 4 + program.Length + 4);
							reply.Write(new byte[] { 1, 0x74, 0, 0, 4 }, 0, 5);
							reply.Write(program, 0, program.Length);
							reply.Write(new byte[] { 11, 0, 0, 0 }, 0, 4);
							WriteDone(reply, 0xFD, 0);
							break;
						case 0x01: // SQL batch after its headers
							int headers = BitConverter.ToInt32(message, 0);
							Run(database, Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<Parameter>(), reply, 0xFD);
							break;
						case 0x03: // RPC: sp_executesql (procedure id 10) with @stmt, @params and the input and output parameters
							Run(database, null, ReadParameters(message), reply, 0xFE);
							break;
						default:
							return;
					}
					WriteMessage(stream, reply.ToArray());
				}
			}
			finally
			{
				if(database != null)
				{
					database.Dispose();
				}
				client.Close();
			}
		}

		/// <summary>Runs the script (or the first RPC parameter's) and writes what it returns, or its error.</summary>
		private static void Run(SqliteConnection database, string script, List<Parameter> parameters, MemoryStream reply, byte doneToken)
		{
			Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			// After @stmt and @params: the input parameters with their values, the outputs empty.
			for(int i = 2; i < parameters.Count; i++)
			{
				variables[parameters[i].Name] = parameters[i].Output ? null : parameters[i].Value;
			}
			try
			{
				new Script(database, variables).Run(script ?? (string)parameters[0].Value);
			}
			catch(SqliteException error)
			{
				byte[] text = Unicode(error.Message.Replace("\r", "").Replace("\n", ": "), false);
				byte[] server = Unicode("SqlServer", true);
				reply.WriteByte(0xAA);
				WriteUInt16(reply, 4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4);
				reply.Write(BitConverter.GetBytes(50000), 0, 4);
				reply.Write(new byte[] { 1, 16 }, 0, 2);
				WriteUInt16(reply, text.Length / 2);
				reply.Write(text, 0, text.Length);
				reply.Write(server, 0, server.Length);
				reply.WriteByte(0);
				reply.Write(BitConverter.GetBytes(1), 0, 4);
				WriteDone(reply, doneToken, 2);
				return;
			}
			for(int i = 0; i < parameters.Count; i++)
			{
				if(parameters[i].Output)
				{
					reply.WriteByte(0xAC);
					WriteUInt16(reply, i);
					byte[] name = Unicode(parameters[i].Name, true);
					reply.Write(name, 0, name.Length);
					reply.Write(new byte[] { 1, 0, 0, 0, 0, 0, 0 }, 0, 7);
					reply.Write(parameters[i].TypeInfo, 0, parameters[i].TypeInfo.Length);
					WriteValue(reply, parameters[i].TypeInfo, variables[parameters[i].Name]);
				}
			}
			if(doneToken == 0xFE)
			{
				reply.WriteByte(0x79);
				reply.Write(BitConverter.GetBytes(0), 0, 4);
			}
			WriteDone(reply, doneToken, 0);
		}

		#endregion

		#region Script

		/// <summary>One batch: its statements, run one after the other against SQLite, and its variables.</summary>
		private class Script
		{
			private static readonly Regex _set = new Regex(@"^\s*SET\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			private static readonly Regex _select = new Regex(@"^\s*SELECT\s+(?=@\w+\s*=)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			private static readonly Regex _assignment = new Regex(@"^\s*(@\w+)\s*=\s*(.*)$", RegexOptions.Singleline);
			private readonly SqliteConnection _database;
			private readonly Dictionary<string, object> _variables;

			public Script(SqliteConnection database, Dictionary<string, object> variables)
			{
				_database = database;
				_variables = variables;
			}

			public void Run(string script)
			{
				foreach(string statement in Split(script, ';'))
				{
					if(statement.Trim() == "")
					{
						continue;
					}
					Match set = _set.Match(statement);
					Match select = _select.Match(statement);
					if(set.Success)
					{
						Assign("SELECT " + set.Groups[2].Value, new List<string> { set.Groups[1].Value });
					}
					else if(select.Success)
					{
						// The select list ends at the FROM that stands outside brackets and quotes.
						string list = select.Groups[1].Value;
						string rest = "";
						foreach(Match from in Regex.Matches(list, @"\bFROM\b", RegexOptions.IgnoreCase))
						{
							if(Split(list.Substring(0, from.Index) + ";", ';').Count > 1)
							{
								rest = " " + list.Substring(from.Index);
								list = list.Substring(0, from.Index);
								break;
							}
						}
						List<string> names = new List<string>();
						List<string> expressions = new List<string>();
						foreach(string item in Split(list, ','))
						{
							Match assignment = _assignment.Match(item);
							names.Add(assignment.Groups[1].Value);
							expressions.Add(assignment.Groups[2].Value);
						}
						Assign("SELECT " + string.Join(", ", expressions) + rest, names);
					}
					else
					{
						Command(statement).ExecuteNonQuery();
					}
				}
			}

			/// <summary>Runs the query and assigns its columns of the last row to the variables.</summary>
			private void Assign(string query, List<string> names)
			{
				using(SqliteDataReader reader = Command(query).ExecuteReader())
				{
					while(reader.Read())
					{
						for(int i = 0; i < names.Count; i++)
						{
							_variables[names[i]] = reader.IsDBNull(i) ? null : reader.GetValue(i);
						}
					}
				}
			}

			private SqliteCommand Command(string text)
			{
				SqliteCommand command = new SqliteCommand(text, _database);
				foreach(KeyValuePair<string, object> variable in _variables)
				{
					if(Regex.IsMatch(text, Regex.Escape(variable.Key) + @"\b", RegexOptions.IgnoreCase))
					{
						command.Parameters.Add(new SqliteParameter(variable.Key, variable.Value ?? DBNull.Value));
					}
				}
				return command;
			}

			/// <summary>Splits at the separators that stand outside quotes and brackets.</summary>
			private static List<string> Split(string text, char separator)
			{
				List<string> parts = new List<string>();
				char quote = '\0';
				int depth = 0;
				int start = 0;
				for(int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					if(quote != '\0')
					{
						if(c == quote)
						{
							quote = '\0';
						}
					}
					else if(c == '\'' || c == '"')
					{
						quote = c;
					}
					else if(c == '(')
					{
						depth++;
					}
					else if(c == ')')
					{
						depth--;
					}
					else if(c == separator && depth == 0)
					{
						parts.Add(text.Substring(start, i - start));
						start = i + 1;
					}
				}
				parts.Add(text.Substring(start));
				return parts;
			}
		}

		#endregion

		#region TDS

		/// <summary>An RPC parameter: its name, whether it is an output, its TYPE_INFO as sent and its value.</summary>
		private class Parameter
		{
			public string Name;
			public bool Output;
			public byte[] TypeInfo;
			public object Value;
		}

		private static List<Parameter> ReadParameters(byte[] message)
		{
			List<Parameter> parameters = new List<Parameter>();
			// After the headers: 0xFFFF, procedure id and option flags.
			int at = BitConverter.ToInt32(message, 0) + 6;
			while(at < message.Length)
			{
				Parameter parameter = new Parameter();
				parameter.Name = Encoding.Unicode.GetString(message, at + 1, message[at] * 2);
				at += 1 + message[at] * 2;
				parameter.Output = (message[at++] & 1) != 0;
				byte type = message[at];
				int typeInfoLength = type == 0xE7 || type == 0xA7 ? 8 : type == 0x63 || type == 0x23 ? 10 : type == 0x6A || type == 0x6C ? 4 : 2;
				parameter.TypeInfo = new byte[typeInfoLength];
				Array.Copy(message, at, parameter.TypeInfo, 0, typeInfoLength);
				at += typeInfoLength;
				byte[] value = null;
				if(typeInfoLength == 8 && BitConverter.ToUInt16(parameter.TypeInfo, 1) == 0xFFFF)
				{
					// PLP: total length, then chunks up to a zero one.
					MemoryStream chunks = new MemoryStream();
					bool isNull = BitConverter.ToInt64(message, at) == -1;
					at += 8;
					for(int length; !isNull && (length = BitConverter.ToInt32(message, at)) > 0; at += length)
					{
						chunks.Write(message, at += 4, length);
					}
					at += isNull ? 0 : 4;
					value = isNull ? null : chunks.ToArray();
				}
				else
				{
					int length = typeInfoLength == 8 ? BitConverter.ToUInt16(message, at) : typeInfoLength == 10 ? BitConverter.ToInt32(message, at) : message[at];
					at += typeInfoLength == 8 ? 2 : typeInfoLength == 10 ? 4 : 1;
					if(length != (typeInfoLength == 8 ? 0xFFFF : typeInfoLength == 10 ? -1 : 0))
					{
						value = new byte[length];
						Array.Copy(message, at, value, 0, length);
						at += length;
					}
				}
				parameter.Value = value == null ? null : ReadValue(type, value);
				parameters.Add(parameter);
			}
			return parameters;
		}

		/// <summary>Reads an input value of the types SqlClient sends for the attributes (int, bit, datetime, nvarchar).</summary>
		private static object ReadValue(byte type, byte[] value)
		{
			switch(type)
			{
				case 0x26:
					return value.Length == 8 ? BitConverter.ToInt64(value, 0) : value.Length == 4 ? BitConverter.ToInt32(value, 0) : value.Length == 2 ? BitConverter.ToInt16(value, 0) : (object)value[0];
				case 0x68:
					return value[0] != 0;
				case 0x6F:
					return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(value, 0)).AddMilliseconds(Math.Round(BitConverter.ToInt32(value, 4) / 0.3));
				default:
					return type == 0xE7 || type == 0x63 ? Encoding.Unicode.GetString(value) : null;
			}
		}

		/// <summary>Writes a value in the type its TYPE_INFO declares (bit, varchar, datetime, decimal).</summary>
		private static void WriteValue(MemoryStream reply, byte[] typeInfo, object value)
		{
			if(typeInfo[0] == 0xA7)
			{
				byte[] text = value == null ? null : _codePage.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
				WriteUInt16(reply, text == null ? 0xFFFF : text.Length);
				if(text != null)
				{
					reply.Write(text, 0, text.Length);
				}
				return;
			}
			if(value == null)
			{
				reply.WriteByte(0);
				return;
			}
			reply.WriteByte(typeInfo[1]);
			switch(typeInfo[0])
			{
				case 0x68:
					reply.WriteByte(Convert.ToBoolean(value) ? (byte)1 : (byte)0);
					break;
				case 0x6F:
					DateTime date = Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
					reply.Write(BitConverter.GetBytes((date.Date - new DateTime(1900, 1, 1)).Days), 0, 4);
					reply.Write(BitConverter.GetBytes((int)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3)), 0, 4);
					break;
				default:
					// Decimal: sign, then the value times 10^scale as a little-endian integer of the declared length.
					decimal number = Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture);
					for(int i = 0; i < typeInfo[3]; i++)
					{
						number *= 10;
					}
					int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(number)));
					reply.WriteByte(number < 0 ? (byte)0 : (byte)1);
					for(int i = 0; i < (typeInfo[1] - 1) / 4; i++)
					{
						reply.Write(BitConverter.GetBytes(i < 3 ? bits[i] : 0), 0, 4);
					}
					break;
			}
		}

		private static byte[] ReadMessage(Stream stream, out byte type)
		{
			MemoryStream message = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			do
			{
				if(!ReadFully(stream, header, 8))
				{
					return null;
				}
				type = header[0];
				byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
				if(!ReadFully(stream, body, body.Length))
				{
					return null;
				}
				message.Write(body, 0, body.Length);
			}
			while((header[1] & 1) == 0);
			return message.ToArray();
		}

		private static bool ReadFully(Stream stream, byte[] buffer, int count)
		{
			for(int read, at = 0; at < count; at += read)
			{
				if((read = stream.Read(buffer, at, count - at)) == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Sends a tabular result (type 4) in packets of at most 4096 bytes.</summary>
		private static void WriteMessage(Stream stream, byte[] message)
		{
			int at = 0;
			byte packet = 1;
			do
			{
				int length = Math.Min(4088, message.Length - at);
				bool last = at + length == message.Length;
				stream.Write(new byte[] { 4, last ? (byte)1 : (byte)0, (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 }, 0, 8);
				stream.Write(message, at, length);
				at += length;
			}
			while(at < message.Length);
		}

		private static void WriteEnvChange(MemoryStream reply, byte type, byte[] newValue)
		{
			reply.WriteByte(0xE3);
			WriteUInt16(reply, 1 + newValue.Length + 1);
			reply.WriteByte(type);
			reply.Write(newValue, 0, newValue.Length);
			reply.WriteByte(0);
		}

		private static void WriteDone(MemoryStream reply, byte token, int status)
		{
			reply.WriteByte(token);
			WriteUInt16(reply, status);
			reply.Write(new byte[10], 0, 10);
		}

		private static void WriteUInt16(MemoryStream reply, int value)
		{
			reply.Write(BitConverter.GetBytes((ushort)value), 0, 2);
		}

		/// <summary>UTF-16 text, after its length in characters as a byte when <paramref name="withLength"/>.</summary>
		private static byte[] Unicode(string text, bool withLength)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(text);
			return withLength ? Concat(new byte[] { (byte)text.Length }, bytes) : bytes;
		}

		private static byte[] Concat(byte[] first, byte[] second)
		{
			byte[] both = new byte[first.Length + second.Length];
			first.CopyTo(both, 0);
			second.CopyTo(both, first.Length);
			return both;
		}

		#endregion
	}
}
