/*
 * Wraps the app's REST API. Most public calls go through Get or Post, which fetch a bearer token
 * when the cached one is missing or expired, send the request, and re-authenticate and resend once
 * on a 401. They then map error statuses to typed exceptions in ValidateResponse and deserialize
 * the body with Json.NET. The token and its expiry are stored on the current App, so all Services
 * instances share them. Tokens come from a client-credentials request whose secret is the current
 * UTC minute encrypted with an embedded RSA public key. Doctor recordings are uploaded in
 * fixed-size chunks, each with a SHA-256 checksum and retried with backoff.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using TalvaVio.ApiModels;
using TalvaVio.Models;
using TalvaVioApi.Common.V1;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using Xamarin.Forms;

namespace TalvaVio
{
	public class Services
	{
		/// <summary>
		/// 3 * 1024 * 1024 = 3,145,728 bytes, so a 7 MB recording is sent as three chunks of 3, 3
		/// and 1 MB.
		/// </summary>
		private const int RecordingChunkSize = 3 * 1024 * 1024; // 3 Megabytes

		private readonly HttpClient _httpClient;

		private readonly string _apiUrl;
		private readonly string _apiOAuthUrl;

		readonly byte[] _mod = new byte[] { 0xCF, 0x96, 0x11, 0x8D, 0x9A, 0xBB, 0xA2, 0x35, 0x84, 0x75, 0x4C, 0x5A, 0xA1, 0xEA, 0x00, 0x0E, 0x6F, 0x8E, 0x96, 0x05, 0xE9, 0xDD, 0x47, 0x33, 0x88, 0xEA, 0xEE, 0x1B, 0x18, 0x48, 0xEC, 0x5E, 0x8F, 0xDC, 0x39, 0xA6, 0x24, 0x14, 0xC4, 0x88, 0xA3, 0x87, 0xA2, 0x53, 0x3D, 0xF3, 0xCB, 0xD0, 0x51, 0x9C, 0x38, 0xB6, 0x15, 0xCA, 0x8F, 0x88, 0xA3, 0xE5, 0x54, 0x59, 0xF7, 0xD3, 0x2F, 0x0C, 0x84, 0x12, 0xF5, 0x45, 0x27, 0xC1, 0x5D, 0x33, 0x55, 0xFD, 0x6D, 0x01, 0x3C, 0x8F, 0x95, 0xC1, 0xFA, 0x4E, 0xC9, 0xB6, 0x31, 0xBA, 0x60, 0x4F, 0x6D, 0x57, 0x35, 0x0C, 0x03, 0x13, 0x4B, 0x59, 0xF3, 0xEC, 0xED, 0xAA, 0x75, 0x53, 0x04, 0x1B, 0xFA, 0x5F, 0x6F, 0xC5, 0x39, 0x09, 0xF7, 0x77, 0x7A, 0x42, 0x66, 0xF9, 0x24, 0x10, 0x7A, 0x38, 0xD2, 0x9D, 0x8D, 0x2C, 0x79, 0x7E, 0x15, 0xA3, 0x99, 0x6B, 0x8E, 0x59, 0x9D, 0x61, 0x53, 0xB8, 0xA3, 0x58, 0x77, 0xD3, 0x29, 0xE6, 0xCE, 0x00, 0x13, 0x0B, 0xB4, 0xA2, 0x8D, 0x6D, 0xE6, 0x16, 0x69, 0xED, 0x44, 0x4F, 0xD9, 0xDB, 0x34, 0xDE, 0x45, 0x58, 0xDA, 0x4A, 0xBF, 0x4A, 0x4A, 0xCB, 0xFE, 0x63, 0x31, 0x14, 0x59, 0x25, 0xB8, 0x6C, 0xDB, 0x8B, 0x3C, 0x43, 0x31, 0xB6, 0x85, 0x1F, 0x83, 0x18, 0x37, 0xB8, 0x6B, 0xD2, 0x5B, 0x35, 0xCE, 0x7C, 0x71, 0xDB, 0xDF, 0x54, 0x43, 0x6F, 0x16, 0x12, 0xAD, 0x21, 0xB9, 0xBB, 0xD5, 0x99, 0xFA, 0x22, 0x18, 0x5D, 0x1B, 0x5A, 0xBE, 0x2D, 0x41, 0x82, 0xDF, 0xB8, 0xF0, 0xF4, 0x90, 0x99, 0x27, 0xAA, 0xBE, 0x77, 0x90, 0x7E, 0xF1, 0x4C, 0x1A, 0x81, 0x1A, 0xB2, 0x59, 0xC0, 0x2B, 0x24, 0x84, 0x49, 0xC8, 0xD0, 0x57, 0x2A, 0x63, 0x88, 0x0E, 0x23, 0x85, 0xD7, 0xDE, 0xCD, 0x0F, 0x41 }; // RSA public key modulus (2048 bit) of the sign-in key
		/// <summary>
		/// Used together with _mod in CreateSecret as the RSA public exponent.
		/// </summary>
		readonly byte[] _exp = new byte[] { 1, 0, 1 };

		public Services()
		{
			HttpClientHandler httpClientHandler = GetCertificateCheckingHandler();

			// The five-minute timeout applies to every request, including each chunk upload. When
			// it elapses, SendAsync throws TaskCanceledException, which ValidateHealthCard turns
			// into Timeout.
			_httpClient = new HttpClient(httpClientHandler)
			{
				Timeout = TimeSpan.FromMinutes(5)
			};

			_apiUrl = Settings.ApiUrl;
			_apiOAuthUrl = Settings.ApiOAuthUrl;
		}

		/// <summary>
		/// This is resolved on each access and cast to App, so token state lives on the current
		/// Application rather than on this instance.
		/// </summary>
		private App App => (App) Application.Current;

		private string ApiToken
		{
			get => App.ApiToken;
			set => App.ApiToken = value;
		}

		private DateTime? ApiTokenExpiry
		{
			get => App.ApiTokenExpiry;
			set => App.ApiTokenExpiry = value;
		}

		/// <summary>
		/// A server certificate is accepted only when platform validation reported no
		/// SslPolicyErrors. Any name mismatch or chain problem makes SendAsync throw instead of
		/// returning a response.
		/// </summary>
		private static HttpClientHandler GetCertificateCheckingHandler()
		{
			return new HttpClientHandler
			{
				ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
				{
					return errors == System.Net.Security.SslPolicyErrors.None;
				}
			};
		}

		#region Question list

		public async Task<GetQuestionListResponse> GetQuestions(SurveyType surveyType = SurveyType.Regular)
		{
			// The enum value is written into the query by its name, for example
			// surveyType=Regular.
			return await Get<GetQuestionListResponse>($"questions?surveyType={surveyType}");
		}

		#endregion

		#region Complaints / Severity

		public async Task<ComplaintsSearchResponse> SearchComplaints(string input)
		{
			// Escaping keeps user text from breaking the query: "chest pain & fever" becomes
			// chest%20pain%20%26%20fever.
			return await Get<ComplaintsSearchResponse>("complaints/search?input=" + Uri.EscapeDataString(input));
		}

		#endregion

		#region Screening countries

		public async Task<List<string>> GetScreeningCountries()
		{
			return await Get<List<string>>("screeningCountries");
		}

		#endregion

		#region Triage Notes

		public async Task<List<TriageNoteModel>> GetTriageNotes(string type)
		{
			return await Get<List<TriageNoteModel>>("triageNotes?type=" + type);
		}

		#endregion

		#region Hospitals

		public async Task<List<HospitalModel>> GetHospitals(double userX, double userY)
		{
			// Invariant formatting keeps a period as the decimal separator. In a comma-decimal
			// culture, 43.65 would otherwise become 43,65 and corrupt the query.
			return await Get<List<HospitalModel>>("hospitals?x=" + userX.ToString(CultureInfo.InvariantCulture) + "&y=" + userY.ToString(CultureInfo.InvariantCulture));
		}

		public async Task<List<KeyValueModel>> GetHospitalConfig(int hospitalId)
		{
			return await Get<List<KeyValueModel>>($"hospitals/{hospitalId}/config");
		}

		#endregion

		#region Urgent Care Centers

		public async Task<List<HospitalModel>> GetUrgentCareCenters()
		{
			return await Get<List<HospitalModel>>("urgentCareCenters");
		}

		#endregion

		#region Save/load Patient data

		public async Task<string> SaveVisitor(VisitorModel visitor)
		{
			return  await Post<string>("visitors", visitor);
		}

		/// <summary>
		/// Failures come back as status values instead of exceptions. A timeout from the HttpClient
		/// gives Timeout, and any other failure, including API error responses, gives Offline. The
		/// TaskCanceledException catch must come first because it derives from Exception.
		/// </summary>
		public async Task<HealthCardValidationStatus> ValidateHealthCard(VisitorModel visitorInput)
		{
			try
			{
				return await Post<HealthCardValidationStatus>("visitors/validate", visitorInput);
			}
			catch(TaskCanceledException)
			{
				return HealthCardValidationStatus.Timeout;
			}
			catch(Exception)
			{
				return HealthCardValidationStatus.Offline;
			}
		}

		public async Task<PatientCtasModel> GetCtas(string visitorUId)
		{
			return await Get<PatientCtasModel>("visitors/" + visitorUId + "/ctas");
		}

		public async Task<int> GetWaitTime(string visitorUId, double drivingTime)
		{
			// FormattableString.Invariant writes drivingTime with a period, for example 12.5,
			// whatever the device culture.
			return await Get<int>(FormattableString.Invariant($"visitors/{visitorUId}/waitTime?drivingTime={drivingTime}"));
		}

		public async Task<PatientStatusCode> GetPatientStatus(string visitorUId)
		{
			// Only the status code is kept from the response model.
			PatientStatusModel response = await Get<PatientStatusModel>($"visitors/{visitorUId}/status");
			return response.PatientStatus;
		}

		public async Task CancelVisit(string visitorUId)
		{
			await Post<string>("visitors/" + visitorUId + "/cancelVisit");
		}

		public async Task TriagedNoEc(string visitorUId)
		{
			await Post<string>("visitors/" + visitorUId + "/triagedNoEC");
		}

		#endregion

		public async Task SaveComplaints(string visitorUId, IList<ComplaintAnswerModel> complaints)
		{
			await Post<string>("visitors/" + visitorUId + "/complaints", complaints);
		}

		/// <summary>
		/// Any failure, whether network, authentication or API error, becomes false instead of an
		/// exception.
		/// </summary>
		public async Task<bool> SaveSurvey(string visitorUId, IList<SurveyAnswer> survey)
		{
			try
			{
				await Post<string>("visitors/" + visitorUId + "/surveys", survey);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		#region Virtual Hospital

		public async Task<HospitalModel> GetVirtualER()
		{
			return new HospitalModel
			{
				Name = "Virtual ER Test",
				Address1 = "Vitual Address Avenue",
				Phone = "9055555555"
			};
		}

		#endregion

		#region Driving time

		public async Task<int> GetDrivingTime(double userX, double userY, double hospitalX, double hospitalY)
		{
			// All four coordinates are formatted invariantly, as in GetHospitals.
			return await Get<int>(FormattableString.Invariant($"drivingTime?x1={userX}&y1={userY}&x2={hospitalX}&y2={hospitalY}"));
		}

		#endregion

		public async Task SaveDoctorComment(string visitorUId, string doctorInitials, Stream recordStream, IProgress<int> progress = null)
		{
			await AuthenticateIfNeededAsync();

			// The server is told the chunk count before any data is sent. The count comes from
			// stream.Length, so the stream must support Length and be positioned at its start for
			// the count to match what GetStreamChunks reads.
			int chunks = TotalChunks(recordStream, RecordingChunkSize);

			SaveDoctorCommentRequest request = new SaveDoctorCommentRequest
			{
				Chunks = chunks,
				DoctorInitials = doctorInitials
			};

			// The returned stream id, not visitorUId, addresses the chunk uploads. Those bypass
			// Get and Post, so their URL is built on _apiUrl directly.
			string streamId = await Post<string>("doctorRecording/" + visitorUId, request);
			string url = _apiUrl + "/doctorRecording/" + streamId;

			await UploadStreamWithRetryAsync(recordStream, url, RecordingChunkSize, progress);
		}

		private async Task UploadStreamWithRetryAsync(Stream stream, string url, int chunkSize, IProgress<int> progress = null)
		{
			// Each chunk gets up to 3 retries after its first attempt, triggered by
			// HttpRequestException or a false result. The waits are 2^attempt seconds, that is 2,
			// 4 and 8 seconds.
			AsyncRetryPolicy<bool> retryPolicy = Polly.Policy
				.Handle<HttpRequestException>()
				.OrResult<bool>(r => !r)
				.WaitAndRetryAsync(
						retryCount: 3,
						sleepDurationProvider: retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));

			int chunkNumber = 0;
			foreach(byte[] chunk in GetStreamChunks(stream, chunkSize))
			{
				Exception exception = null;
				// The delegate catches every exception and returns false so the policy retries. If
				// the final attempt still returns false, that attempt's exception is thrown to the
				// caller and no later chunks are sent.
				if(!await retryPolicy.ExecuteAsync(async () =>
				{
					try
					{
						// chunkNumber changes only after the policy finishes, so every retry of a
						// chunk targets the same chunk index.
						await UploadChunkAsync(chunk, url + $"/chunk/{chunkNumber}");
						return true;
					}
					catch(Exception ex)
					{
						exception = ex;
						return false;
					}
				}))
				{
					throw exception;
				}

				chunkNumber++;

				if(progress != null)
				{
					// Integer truncation applies: with 3 chunks the reported values are 33, 66 and
					// 100.
					int percent = (int)(((double)chunkNumber / TotalChunks(stream, chunkSize)) * 100);
					progress.Report(percent);
				}
			}
		}

		private int TotalChunks(Stream stream, int chunkSize)
		{
			// Ceiling division: 7,340,032 bytes / 3,145,728 = 2.33, which gives 3. An empty stream
			// gives 0.
			return (int)Math.Ceiling((double)stream.Length / chunkSize);
		}

		private IEnumerable<byte[]> GetStreamChunks(Stream stream, int chunkSize)
		{
			// One buffer is reused for every read, so each yielded chunk must be a copy. Otherwise
			// the next Read would overwrite chunks already handed to the uploader.
			var buffer = new byte[chunkSize];
			var bytesRead = 0;

			// read will return anywhere from 0 to numBytesToRead
			while((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
			{
				// A read shorter than the buffer, which Read may return at any point and not only
				// at the end, is copied to an array of exactly bytesRead bytes.
				if(bytesRead < chunkSize)
				{
					byte[] slice = new byte[bytesRead];
					Array.Copy(buffer, slice, bytesRead);
					yield return slice;
				}
				else
				{
					yield return buffer.ToArray();
				}
			}
		}

		private async Task UploadChunkAsync(byte[] chunk, string url)
		{
			// Unlike Get and Post, a 401 here is not re-authenticated and resent. ValidateResponse
			// throws ApiUnauthorizedException, and the retry delegate treats it like any other
			// failure.
			await AuthenticateIfNeededAsync();

			using var content = new MultipartFormDataContent();
			// The file part gets a random GUID as its file name.
			content.Add(new ByteArrayContent(chunk), "file", Guid.NewGuid().ToString());

			// The checksum covers exactly the bytes in this chunk, so a short final chunk is
			// hashed at its real length.
			var checksum = CalculateChecksum(chunk);
			content.Add(new StringContent(checksum), "checksum");

			using var request = new HttpRequestMessage(HttpMethod.Post, url);
			var headerValue = $"Bearer {ApiToken}";
			request.Headers.Add("Authorization", headerValue);

			request.Content = content;

			var response = await _httpClient.SendAsync(request);
			await ValidateResponse(response);
		}

		public string CalculateChecksum(byte[] fileBytes)
		{
			using SHA256 sha = SHA256.Create();
			// The 32 hash bytes become 64 lowercase hex characters. BitConverter produces
			// "AB-01-…", so the dashes are stripped and the result lowercased.
			return BitConverter.ToString(sha.ComputeHash(fileBytes))
				.Replace("-", "").ToLowerInvariant();
		}

		private async Task<T> Get<T>(string relativeUrl)
		{
			await AuthenticateIfNeededAsync();

			var url = _apiUrl + "/" + relativeUrl;

			var headerValue = $"Bearer {ApiToken}";

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
			request.Headers.Add("Authorization", headerValue);

			LogService.Debug($"Services Get: url = {url}");

			HttpResponseMessage response = await _httpClient.SendAsync(request);

			// A 401 means the server rejected a token that had not yet expired locally. The client
			// authenticates unconditionally and resends once. A second 401 reaches
			// ValidateResponse and becomes ApiUnauthorizedException.
			if(response.StatusCode == HttpStatusCode.Unauthorized)
			{
				await AuthenticateAsync();

				headerValue = $"Bearer {ApiToken}";
				// HttpClient will not send the same HttpRequestMessage twice, so the retry needs a
				// new request with the refreshed token.
				request = new HttpRequestMessage(HttpMethod.Get, url);
				request.Headers.Add("Authorization", headerValue);

				LogService.Debug($"Services Get: url = {url}");

				response = await _httpClient.SendAsync(request);
			}

			await ValidateResponse(response);

			string json = await response.Content.ReadAsStringAsync();

			// The body is deserialized as T. For example, Get<int> with the body "42" returns 42.
			return ParseResponse<T>(json);
		}

		private async Task<T> Post<T>(string relativeUrl, object data = null)
		{
			await AuthenticateIfNeededAsync();

			var url = _apiUrl + "/" + relativeUrl;

			// The serialized JSON is kept so the retry can rebuild identical content and the debug
			// line can show it. It stays null when data is null, and the request then has no body.
			string content       = null;
			var    headerValue = $"Bearer {ApiToken}";

			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Headers.Add("Authorization", headerValue);

			if(data != null)
			{
				content = JsonConvert.SerializeObject(data);
				request.Content = new StringContent(content, Encoding.UTF8, "application/json");
			}

			LogService.Debug($"Services Post: url = {url}, content = {content}");
			HttpResponseMessage response = await _httpClient.SendAsync(request);

			if(response.StatusCode == HttpStatusCode.Unauthorized)
			{
				await AuthenticateAsync();

				headerValue = $"Bearer {ApiToken}";
				request = new HttpRequestMessage(HttpMethod.Post, url);
				request.Headers.Add("Authorization", headerValue);

				if(data != null)
				{
					request.Content = new StringContent(content, Encoding.UTF8, "application/json");
				}

				LogService.Debug($"Services Post: url = {url}, content = {content}");
				response = await _httpClient.SendAsync(request);
			}

			await ValidateResponse(response);

			string json = await response.Content.ReadAsStringAsync();

			return ParseResponse<T>(json);
		}

		private async Task AuthenticateAsync()
		{
			var url = _apiOAuthUrl;

			// Form-encoded client-credentials grant. CreateSecret runs on every call, so the
			// secret changes from minute to minute.
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url)
			{
				Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("grant_type",    "client_credentials"),
					new KeyValuePair<string, string>("client_id",     "<CLIENT_ID>"),
					new KeyValuePair<string, string>("client_secret", CreateSecret())
				})
			};

			LogService.Debug($"Services AuthenticateAsync: url = {url}");

			HttpResponseMessage response = await _httpClient.SendAsync(request);
			
			// A failed token request throws here. Its body is logged as "(hidden)" because the
			// request URL matches _apiOAuthUrl.
			await ValidateResponse(response);

			string json = await response.Content.ReadAsStringAsync();

			AccessTokenResponse accessTokenResponse = ParseResponse<AccessTokenResponse>(json);

			ApiToken = accessTokenResponse.AccessToken;
			// The expiry is set 900 seconds early, so ExpiresInSeconds of 3600 gives a local
			// expiry 45 minutes from now. A lifetime under 900 seconds yields an expiry already
			// past, so every later call re-authenticates. The expiry uses local time, matching the
			// DateTime.Now comparison in AuthenticateIfNeededAsync.
			ApiTokenExpiry = DateTime.Now.AddSeconds(accessTokenResponse.ExpiresInSeconds - 60 * 15);
		}

		private async Task AuthenticateIfNeededAsync()
		{
			// A missing token, a missing expiry, or a passed expiry each triggers a new token
			// request.
			if(string.IsNullOrEmpty(ApiToken) || !ApiTokenExpiry.HasValue || ApiTokenExpiry.Value < DateTime.Now)
			{
				await AuthenticateAsync();
			}
		}

		private string CreateSecret()
		{
			// Only the public parameters are imported, which is all Encrypt needs.
			RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider(2048);
			cryptoServiceProvider.ImportParameters(new RSAParameters
			{
				Modulus  = _mod,
				Exponent = _exp
			});

		   // Twelve digits: year, month, day, hour in 24-hour form, and minute, all in UTC.
		   string dataToEncrypt = DateTime.UtcNow.ToString("yyyyMMddHHmm");
		   byte[]            plainText = Encoding.ASCII.GetBytes(dataToEncrypt);

		   // PKCS#1 v1.5 padding is randomized, so two calls in the same minute give different
		   // ciphertexts. The 256-byte result encodes to 344 Base64 characters.
		   return Convert.ToBase64String(cryptoServiceProvider.Encrypt(plainText, RSAEncryptionPadding.Pkcs1));
		}

		private async Task ValidateResponse(HttpResponseMessage response)
		{
			// The body is read before any status check so it can be logged and included in every
			// exception message.
			string responseContent = await response.Content.ReadAsStringAsync();
			string url = response.RequestMessage.RequestUri.ToString();

			// Token responses are never written out. The match is against the full URL string and
			// ignores case.
			string loggedContent = string.Equals(url, _apiOAuthUrl, StringComparison.OrdinalIgnoreCase) ? "(hidden)" : responseContent;
			LogService.Debug($"Services ValidateResponse: url = {url}, statusCode = {response.StatusCode}, content = {loggedContent}");

			// Specific status codes are checked before the final !IsSuccessStatusCode, so each
			// gets its own exception type. A 2xx response passes through without throwing.
			if(response.StatusCode == HttpStatusCode.Forbidden)
			{
				throw new ApiUnauthorizedException($"Forbidden {url}. This is likely caused by an invalid credentials. " + responseContent);
			}

			if(response.StatusCode == HttpStatusCode.Unauthorized)
			{
				throw new ApiUnauthorizedException($"Unauthorized status code was returned from the remote server {url}. This is likely caused by an invalid access token. " + responseContent);
			}

			// A 400 first tries a structured error list and throws for its first entry only. It
			// then tries an authentication error, and otherwise throws a generic bad-request
			// exception. A parse failure of the error list is swallowed so the later fallbacks
			// still run.
			if(response.StatusCode == HttpStatusCode.BadRequest)
			{
				ErrorListResponse error = null;

				try
				{
					error = ParseResponse<ErrorListResponse>(responseContent);
				}
				catch { }

				if(error != null && error.Errors != null && error.Errors.Count > 0)
				{
					var e = error.Errors[0];
					throw new ApiBadRequestException(e.ErrorCode, e.Details);
				}

				AuthenticationErrorResponse authError = AuthenticationErrorResponse.TryParse(responseContent);
				if(authError != null && authError.TryGetErrorCode() != null)
				{
					throw new ApiAuthenticationException(authError.TryGetErrorCode(), "Login Error");
				}

				throw new ApiBadRequestException($"Bad Request status code was returned from the remote server {url}. " + responseContent, (Exception)null);
			}

			if(response.StatusCode == HttpStatusCode.NotFound)
			{
				throw new ApiNotFoundException($"Method Not Allowed status code was returned from the remote server {url}. {responseContent}");
			}

			if(response.StatusCode == HttpStatusCode.MethodNotAllowed)
			{
				throw new SevereApiException(HttpStatusCode.MethodNotAllowed, $"Method Not Allowed status code was returned from the remote server {url}. {responseContent}");
			}

			if(response.StatusCode == HttpStatusCode.InternalServerError)
			{
				throw new SevereApiException(HttpStatusCode.InternalServerError, $"Internal server error {url}. {responseContent}");
			}

			if(!response.IsSuccessStatusCode)
			{
				throw new SevereApiException(response.StatusCode, $"Unexpected status code was returned from the remote server {url}. {responseContent}");
			}
		}

		private T ParseResponse<T>(string json)
		{
			try
			{
				// Any Json.NET failure is rethrown as a plain Exception whose message begins "Api
				// response parse error", with the original as InnerException.
				return JsonConvert.DeserializeObject<T>(json);
			}
			catch(Exception ex)
			{
				throw new Exception($"Api response parse error: {ex.Message}", ex);
			}
		}
	}
}
