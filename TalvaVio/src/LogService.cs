/*
 * Starts App Center analytics and crash reporting, and sends handled exceptions to the console
 * and, unless they are connectivity errors, to App Center as tracked errors. Crash reports and
 * tracked errors both carry a text attachment from GetDiagnostics. That attachment holds the
 * configured API base URL and the current App's Survey serialized to JSON. The attachment is
 * rebuilt on every use, so it reflects the state at that moment.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using TalvaVio.Extensions;
using TalvaVio.Models;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace TalvaVio
{
	public static class LogService
	{
		public static void InitializeAppCenter()
		{
			AppCenter.Start(Settings.AppCenterSecret,
			                typeof(Analytics),
			                typeof(Crashes));

			// The callback gives each crash report exactly one attachment, properties.txt, built
			// at the time the callback runs.
			Crashes.GetErrorAttachments = (ErrorReport report) =>
			{
				return new[] {GetErrorAttachment()};
			};
		}

		private static ErrorAttachmentLog GetErrorAttachment()
		{
			return ErrorAttachmentLog.AttachmentWithText(GetDiagnostics(), "properties.txt");
		}

		private static string GetDiagnostics()
		{
			StringBuilder sb = new StringBuilder();

			// "n/a" survives only when serialization throws, and the exception text is then
			// appended below. "null" marks a missing Survey, or a current Application that is not
			// an App.
			string surveyJson = "n/a";
			string exception  = null;

			try
			{
				Survey survey = (Application.Current as App)?.Survey;
				surveyJson = survey == null ? "null" : JsonConvert.SerializeObject(survey);
			}
			catch (Exception ex)
			{
				exception = ex.ToString();
			}

			sb.Append("API base URL: ");
			sb.AppendLine(Settings.ApiBaseUrl);

			sb.Append("Survey: ");
			sb.AppendLine(surveyJson);

			if (exception != null)
			{
				sb.AppendLine();
				sb.AppendLine("Error on getting properties: ");
				sb.AppendLine(exception);
			}

			return sb.ToString();
		}

		public static void Log(Exception ex,
		                       [CallerMemberName]                         string functionName       = "")
		{
			// The wrapper puts the calling member's name, filled in by CallerMemberName, at the
			// front of the console output. App Center receives the original ex, with the name as a
			// separate "Function" property.
			Exception exception = new Exception(functionName, ex);

			Debug($"==============================================================\r\n" +
			      $"ERROR : {exception}\r\n" +
			      $"==============================================================");

			// Connectivity failures are printed only, so they are never sent to App Center.
			if (ex.IsConnectivityError() == false)
			{
				Dictionary<string, string> properties = new Dictionary<string, string>
				{
					{"Function", functionName}
				};
				ErrorAttachmentLog attachment = GetErrorAttachment();
				
				Crashes.TrackError(ex, properties, attachment);
			}
		}

		public static void Debug(             object  message)
		{
			Console.WriteLine(message);
		}
	}
}
