/*
 * Runs a C# script stored on a custom task against the map instance's attributes. Execute wraps
 * the script text in the Scripting header and footer, compiles it and takes its IScript object. It
 * passes every attribute name and value in a Hashtable and writes returned values back to workflow
 * attributes.
 */
using System;
using System.CodeDom.Compiler;
using ALRARO.Workflow.Common;
using ALRARO.Workflow;

namespace ALRARO.Workflow
{
	public class ScriptRunner : ICustomTask
	{
		public ScriptRunner()
		{
		}
			#region ICustomTask Members

			public void Execute(int workflowVersionID, int mapInstanceID, int taskInstanceID)
			{
				string scriptText="";
				try
				{
					FlowServer flowServer = FlowServer.GetFlowServer();
					MapInstance mapInstance = flowServer.GetMapInstance(mapInstanceID);
					CustomTaskInstance customTaskInstance = mapInstance.Tasks.ItemByID(taskInstanceID) as CustomTaskInstance;
					// Attribute values reach the script through its parameters, never as code.
					if(customTaskInstance.GetCustomTaskAttributeValue("scriptText") != null)
						scriptText = customTaskInstance.GetCustomTaskAttributeValue("scriptText").ToString();

					string source = Scripting.ScriptTemplateHeader() + scriptText + Scripting.ScriptTemplateFooter();
					CompilerResults compilerResults = Scripting.CompileScript(source, Scripting.Languages.CSharp);				

					IScript script = (IScript)Scripting.FindInterface(compilerResults.CompiledAssembly, "IScript");

					System.Collections.Hashtable parameters = new System.Collections.Hashtable();
					// Hashtable.Add throws ArgumentException if two attribute instances share a
					// name.
					foreach(AttributeInstance attributeInstance in mapInstance.Attributes)
					{
                        parameters.Add(attributeInstance.Name, attributeInstance.GetValue());
					}
                    
					// The script's returned Hashtable is the one read back, whether it is a new
					// table or the one passed in.
					parameters = script.Execute(parameters);

					foreach(AttributeInstance attributeInstance in mapInstance.Attributes)
					{
						// Only workflow attributes whose names are keys in the result are written,
						// and the others keep their values.
						if(attributeInstance.Attribute is WorkflowAttribute && parameters.ContainsKey(attributeInstance.Name))
						{
							((WorkflowAttribute)attributeInstance.Attribute).SetValue(parameters[attributeInstance.Name], mapInstance);
                        }
					}
				}
				catch(Exception e)
				{
					// Only the root-cause message is logged before rethrowing.
					System.Diagnostics.EventLog.WriteEntry("Flow Server", e.GetBaseException().Message.ToString(), System.Diagnostics.EventLogEntryType.Error);
					
                    throw e;
				}
			}

			#endregion
		/// <summary>
		/// Compiles the source in memory as a library without debug info, referencing only
		/// System.dll, and returns the results.
		/// </summary>
		private CompilerResults CompileScript(string Source, System.CodeDom.Compiler.CodeDomProvider Provider)
		{
			// Obtains an ICodeCompiler from a CodeDomProvider.
			System.CodeDom.Compiler.ICodeCompiler icc = Provider.CreateCompiler();

			// Configures the CompilerParameters.
			System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters();
			cp.GenerateExecutable = false;
			cp.GenerateInMemory = true;
			cp.IncludeDebugInformation = false;
			cp.ReferencedAssemblies.Add("System.dll");

			// Invokes compilation.
			return icc.CompileAssemblyFromSource(cp, Source);

		}
	}
}
