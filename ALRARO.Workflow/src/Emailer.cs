/*
 * Sends a workflow task's email to a fixed address and to each user of a named role. Execute reads
 * the task attributes and passes the body through the map instance's ParseAttributeEmbeddedText.
 * It requires a sender, then reuses one MailMessage and changes only its recipient before each
 * send through the server in the SMTPServer app setting.
 */
using System;
using ALRARO.Workflow;
using System.Web.Mail;
using System.Configuration;

namespace ALRARO.Workflow
{
	/// <summary>
	/// Summary description for Emailer.
	/// </summary>
	public class Emailer : ICustomTask
	{
		public Emailer()
		{
		}

		#region ICustomTask Members

		public void Execute(int workflowVersionID, int mapInstanceID, int taskInstanceID)
		{
			// These are declared outside the try so the catch can log whatever values were read
			// before a failure.
			string text="";
			string subject="";
			string roleName = null;
			string sender="";
			string address= null;
			try
			{
				FlowServer flowServer = FlowServer.GetFlowServer();
				MapInstance mapInstance = flowServer.GetMapInstance(mapInstanceID);
				CustomTaskInstance customTaskInstance = mapInstance.Tasks.ItemByID(taskInstanceID) as CustomTaskInstance;
                if (customTaskInstance.GetCustomTaskAttributeValue("Text") != null)
                    text = mapInstance.ParseAttributeEmbeddedText(customTaskInstance.GetCustomTaskAttributeValue("Text").ToString());

				if(customTaskInstance.GetCustomTaskAttributeValue("Subject") != null)
					subject = customTaskInstance.GetCustomTaskAttributeValue("Subject").ToString();

				if(customTaskInstance.GetCustomTaskAttributeValue("RoleName") != null)
					roleName = customTaskInstance.GetCustomTaskAttributeValue("RoleName").ToString();

                // A missing Sender throws here, and the catch below logs it with the other values
                // and rethrows.
                if (customTaskInstance.GetCustomTaskAttributeValue("Sender") != null)
                    sender = customTaskInstance.GetCustomTaskAttributeValue("Sender").ToString();
                else
                    throw new ApplicationException("The email requires a sender to be set.");

                if (customTaskInstance.GetCustomTaskAttributeValue("Address") != null)
                    address = customTaskInstance.GetCustomTaskAttributeValue("Address").ToString();

				Role role = flowServer.GetWorkflowVersion(workflowVersionID).Roles.ItemByName(roleName);

				MailMessage mailMessage = new MailMessage();
				mailMessage.Body = text;
				mailMessage.Subject = subject;
				mailMessage.From = sender;

				SmtpMail.SmtpServer = ConfigurationSettings.AppSettings["SMTPServer"];

				// The address and the role users get separate sends, so an Address plus a role of
				// three users means four messages.
				if(address != null && address != "")
				{
					mailMessage.To = address;
					SmtpMail.Send(mailMessage);
				}

				if(role != null)
				{
					// To is overwritten on each pass, so each user gets a message of their own.
					foreach(ALRARO.DMS.Membership.User user in role.GetAllUsers(mapInstance))
					{
						mailMessage.To = user.Email ;
						SmtpMail.Send(mailMessage);
					}
				}
			}catch(Exception e)
			{
				System.Diagnostics.EventLog.WriteEntry("Flow Server", e.GetBaseException() + "\r\n\r\nStack: " + e.StackTrace + "\r\n\r\nAddress: + " + address + "\r\nRole: " + roleName + "\r\nText: " + text + "\r\nSender: " + sender + "\r\nSubject: " + subject, System.Diagnostics.EventLogEntryType.Error);
				throw e;
			}
		}
		#endregion
	}
}
