// Stand-in for the workflow server host's plug-in contract: the interface every custom task implements.
// The host calls Execute with the ids of the workflow version, the map instance and the task instance.
namespace ALRARO.Workflow
{
	/// <summary>
	/// A custom task the flow server runs when a map instance reaches it.
	/// </summary>
	public interface ICustomTask
	{
		void Execute(int workflowVersionID, int mapInstanceID, int taskInstanceID);
	}
}
