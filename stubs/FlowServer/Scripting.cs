// Stand-in for the workflow server host's scripting support (ALRARO.Workflow.Common): the script
// template, IScript, IDataMapper and the in-memory compile with CodeDom.
// A script is the body of IScript.Execute: it reads and changes "parameters" (attribute name -> value);
// the template returns the table. Compile errors throw an ApplicationException listing them.
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace ALRARO.Workflow.Common
{
	/// <summary>
	/// A compiled script: takes the attribute values by name and returns the values to set.
	/// </summary>
	public interface IScript
	{
		Hashtable Execute(Hashtable parameters);
	}

	/// <summary>
	/// Copies the data of one forms instance into another.
	/// </summary>
	public interface IDataMapper
	{
		void Map(int sourceFormsInstanceID, int targetFormsInstanceID);
	}

	/// <summary>
	/// Compiles workflow scripts.
	/// </summary>
	public class Scripting
	{
		public enum Languages
		{
			CSharp
		}

		private Scripting()
		{
		}

		public static string ScriptTemplateHeader()
		{
			return "using System;\r\nusing System.Collections;\r\nusing ALRARO.Workflow.Common;\r\n\r\n"
				+ "public class WorkflowScript : IScript\r\n{\r\n"
				+ "\tpublic Hashtable Execute(Hashtable parameters)\r\n\t{\r\n";
		}

		public static string ScriptTemplateFooter()
		{
			return "\r\n\t\treturn parameters;\r\n\t}\r\n}\r\n";
		}

		/// <summary>
		/// Compiles the source in memory against System.dll and this assembly.
		/// </summary>
		public static CompilerResults CompileScript(string source, Languages language)
		{
			CodeDomProvider provider = new CSharpCodeProvider();
			CompilerParameters parameters = new CompilerParameters();
			parameters.GenerateExecutable = false;
			parameters.GenerateInMemory = true;
			parameters.ReferencedAssemblies.Add("System.dll");
			parameters.ReferencedAssemblies.Add(typeof(IScript).Assembly.Location);

			CompilerResults results = provider.CompileAssemblyFromSource(parameters, source);
			if(results.Errors.HasErrors)
			{
				StringBuilder message = new StringBuilder("The script does not compile:");
				foreach(CompilerError error in results.Errors)
				{
					if(!error.IsWarning)
						message.Append("\r\n").Append(error.ToString());
				}
				throw new ApplicationException(message.ToString());
			}
			return results;
		}

		/// <summary>
		/// Returns an instance of the first public type of the assembly implementing the named interface, or null.
		/// </summary>
		public static object FindInterface(Assembly assembly, string interfaceName)
		{
			foreach(Type type in assembly.GetExportedTypes())
			{
				if(type.IsClass && !type.IsAbstract && type.GetInterface(interfaceName) != null)
					return Activator.CreateInstance(type);
			}
			return null;
		}
	}
}
