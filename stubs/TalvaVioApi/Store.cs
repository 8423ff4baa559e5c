// Stand-in for the TalvaVio API server: the data it serves (loaded from data.json) and the
// in-memory state of visits: hospital list, complaint search, visitors, health-card rule, triage
// and doctor queues with status and wait time, and the chunked doctor recordings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using TalvaVioApi.Common.V1;

namespace TalvaVioApi
{
    /// <summary>
    /// A request the store refuses; Program turns it into the status code and an ErrorListResponse.
    /// </summary>
    public class StubException : Exception
    {
        public StubException(int statusCode, string errorCode, string details) : base(details)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
        }

        public int StatusCode { get; }
        public string ErrorCode { get; }
    }

    /// <summary>
    /// Minute constants of the simulated emergency department (settings section "Clock").
    /// </summary>
    public class ClockSettings
    {
        // From registering until the triage nurse can call the visitor.
        public double CallMinutes { get; set; } = 5;
        // The nurse's time per visitor; one nurse per hospital.
        public double TriageMinutes { get; set; } = 10;
        // A doctor's time per visitor; each hospital has its own number of doctors.
        public double DoctorMinutes { get; set; } = 30;
    }

    /// <summary>
    /// One survey answer as the app posts it (the app's SurveyAnswer, without its UI-only fields).
    /// </summary>
    public class SurveyAnswerInput
    {
        public string Answer { get; set; }
        public string Question { get; set; }
        public int SurveyQuestionId { get; set; }
        public bool IsFollowUp { get; set; }
        public string FollowUpTo { get; set; }
        public int ModifierAnswerId { get; set; }
    }

    public class Store
    {
        private const int PainRatingQuestionId = 42;
        private const int RetriagePainRatingQuestionId = 34;
        private const int NameMatchBonus = 5;
        private const int DefaultLevel = 4;

        private readonly object _gate = new object();
        private readonly DataFile _data;
        private readonly ClockSettings _clock;
        private readonly double _speedKmh;
        private readonly bool _healthCardServiceDown;
        private readonly string _recordingsFolder;
        private readonly DateTime _started = DateTime.UtcNow;
        private readonly List<Visit> _visits = new List<Visit>();
        private readonly Dictionary<string, Visit> _visitsByUid = new Dictionary<string, Visit>();
        private readonly Dictionary<string, Recording> _recordings = new Dictionary<string, Recording>();
        private readonly Dictionary<string, (double X, double Y)> _positionsByToken = new Dictionary<string, (double X, double Y)>();
        private int _nextSeq;

        public Store(string dataPath, ClockSettings clock, double speedKmh, bool healthCardServiceDown, string recordingsFolder)
        {
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                ReadCommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
                Converters = { new JsonStringEnumConverter() }
            };
            _data = JsonSerializer.Deserialize<DataFile>(File.ReadAllText(dataPath), options);
            _clock = clock;
            _speedKmh = speedKmh;
            _healthCardServiceDown = healthCardServiceDown;
            _recordingsFolder = recordingsFolder;

            foreach (HospitalData hospital in _data.Hospitals)
            {
                hospital.ConfigList = hospital.Config.EnumerateObject()
                    .Select(p => new KeyValueModel { Key = p.Name, Value = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : JsonSerializer.Serialize(p.Value) })
                    .ToList();
                // Patients already in the department when the server starts.
                for (int i = 0; i < hospital.WaitingAtStart; i++)
                {
                    _visits.Add(new Visit { Seq = _nextSeq++, HospitalId = hospital.HospitalId, Arrival = _started });
                }
            }
            foreach (HospitalModel hospital in _data.Hospitals.Concat(_data.UrgentCareCenters))
            {
                SetProjectedCoordinates(hospital);
            }
            // The data gives AnswerTypeId only for the special choice lists (22, 24, 26); elsewhere
            // it is the number of the answer type.
            foreach (List<QuestionModel> questions in _data.Questions.Values)
            {
                foreach (QuestionModel question in questions.Where(x => x.AnswerTypeId == 0))
                {
                    question.AnswerTypeId = (int)question.AnswerType;
                }
            }
            foreach (FollowUpQuestionModel question in _data.FollowUpQuestions.Where(x => x.AnswerTypeId == 0))
            {
                question.AnswerTypeId = (int)question.AnswerType;
            }
        }

        #region Catalogue

        public GetQuestionListResponse Questions(string surveyType)
        {
            SurveyType type;
            if (string.Equals(surveyType, "Default", StringComparison.OrdinalIgnoreCase))
                type = SurveyType.Regular;
            else if (!Enum.TryParse(surveyType, true, out type) || !Enum.IsDefined(type))
                throw new StubException(400, "InvalidSurveyType", $"Unknown survey type '{surveyType}'.");

            _data.Questions.TryGetValue(type.ToString(), out List<QuestionModel> questions);
            return new GetQuestionListResponse { Questions = questions ?? new List<QuestionModel>() };
        }

        public List<string> ScreeningCountries()
        {
            return _data.ScreeningCountries.OrderBy(x => x, StringComparer.OrdinalIgnoreCase).ToList();
        }

        public List<TriageNoteModel> TriageNotes(string type)
        {
            return _data.TriageNotes
                .Where(x => string.Equals(x.Type, type, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.Value, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Scores complaints by keyword weights plus a bonus for a word of their name or aliases;
        /// a category scores its best complaint plus a bonus for its own name or aliases. With no
        /// match every category is returned, so the app always has something to pick.
        /// </summary>
        public ComplaintsSearchResponse SearchComplaints(string input)
        {
            List<string> tokens = Regex.Split((input ?? string.Empty).ToLowerInvariant(), @"[^\p{L}\p{N}]+")
                .Where(x => x.Length >= 3)
                .Distinct()
                .ToList();

            Dictionary<int, int> complaintScores = _data.Complaints.ToDictionary(c => c.Id, c => tokens.Sum(t =>
                c.Keywords.Where(k => Matches(t, k.Value, 3)).Sum(k => k.Weight)
                + (Matches(t, c.Name, 4) || c.Aliases.Any(a => Matches(t, a.Name, 4)) ? NameMatchBonus : 0)));

            Dictionary<int, int> categoryScores = _data.Categories.ToDictionary(cat => cat.Id, cat =>
                _data.Complaints.Where(c => c.CategoryId == cat.Id).Select(c => complaintScores[c.Id]).DefaultIfEmpty(0).Max()
                + tokens.Count(t => Matches(t, cat.Name, 4) || cat.Aliases.Any(a => Matches(t, a.Name, 4))) * NameMatchBonus);

            List<CategoryData> categories = _data.Categories
                .Where(x => categoryScores[x.Id] > 0)
                .OrderByDescending(x => categoryScores[x.Id])
                .ToList();
            if (categories.Count == 0)
                categories = _data.Categories.ToList();

            var response = new ComplaintsSearchResponse
            {
                Categories = new List<ComplaintCategoryModel>(),
                Complaints = new List<ComplaintModel>()
            };
            foreach (CategoryData category in categories)
            {
                List<ComplaintData> complaints = _data.Complaints.Where(x => x.CategoryId == category.Id).ToList();
                response.Categories.Add(new ComplaintCategoryModel
                {
                    Id = category.Id,
                    Name = category.Name,
                    CategoryAliases = category.Aliases.Select(a => new CategoryAliasModel { Id = a.Id, Name = a.Name }).ToList(),
                    ComplaintAliases = complaints
                        .SelectMany(c => c.Aliases.Select(a => new ComplaintAliasModel { Id = a.Id, Name = a.Name, ComplaintId = c.Id, Weight = a.Weight }))
                        .OrderByDescending(a => complaintScores[a.ComplaintId])
                        .ThenByDescending(a => a.Weight)
                        .ToList()
                });
                response.Complaints.AddRange(complaints.Select(c => ToModel(c, category)));
            }
            response.Complaints = response.Complaints.OrderByDescending(x => complaintScores[x.Id]).ToList();
            return response;
        }

        /// <summary>
        /// A search word matches a text when it contains one of the text's words that has at least
        /// minLength letters (3 for keywords; 4 for names, so "and" or "or" never match), or,
        /// being 4 letters or more, is contained in one.
        /// </summary>
        private static bool Matches(string token, string text, int minLength)
        {
            return Regex.Split((text ?? string.Empty).ToLowerInvariant(), @"[^\p{L}\p{N}]+")
                .Any(w => (w.Length >= minLength && token.Contains(w)) || (token.Length >= 4 && w.Length >= minLength && w.Contains(token)));
        }

        private ComplaintModel ToModel(ComplaintData complaint, CategoryData category)
        {
            FollowUpQuestionModel FollowUp(int index) =>
                index < complaint.FollowUps.Count ? CopyFollowUp(_data.FollowUpQuestions.First(x => x.Id == complaint.FollowUps[index])) : null;

            return new ComplaintModel
            {
                Id = complaint.Id,
                CategoryId = complaint.CategoryId,
                Name = complaint.Name,
                Description = complaint.Description,
                CategoryName = category.Name,
                CedisRiskTypeId = complaint.CedisRiskTypeId,
                CedisRiskOrder = complaint.CedisRiskOrder,
                FollowUpQuestion1 = FollowUp(0),
                FollowUpQuestion2 = FollowUp(1),
                FollowUpQuestion3 = FollowUp(2),
                FollowUpQuestion4 = FollowUp(3),
                Keywords = complaint.Keywords.Select(k => new ComplaintKeywordModel { Value = k.Value, Weight = k.Weight, ComplaintId = complaint.Id }).ToList(),
                Aliases = complaint.Aliases.Select(a => new ComplaintAliasNameModel { Id = a.Id, Name = a.Name }).ToList()
            };
        }

        private static FollowUpQuestionModel CopyFollowUp(FollowUpQuestionModel q)
        {
            return new FollowUpQuestionModel
            {
                Id = q.Id,
                AnswerTypeId = q.AnswerTypeId,
                AnswerType = q.AnswerType,
                Label = q.Label,
                Description = q.Description,
                Mandatory = q.Mandatory
            };
        }

        #endregion

        #region Hospitals

        /// <summary>
        /// x is the longitude and y the latitude; (0, 0) means the app has no position, so the data
        /// order is kept and distance and driving time are -1.
        /// </summary>
        public List<HospitalModel> Hospitals(double x, double y, string token)
        {
            lock (_gate)
            {
                bool located = x != 0 || y != 0;
                if (located)
                    _positionsByToken[token] = (x, y);

                DateTime now = DateTime.UtcNow;
                List<HospitalModel> result = new List<HospitalModel>();
                foreach (HospitalData hospital in _data.Hospitals)
                {
                    HospitalModel model = Locate(hospital, located, x, y);
                    model.WaitTime = NewVisitorWaitMinutes(hospital, now);
                    result.Add(model);
                }
                return located ? result.OrderBy(h => h.Distance).ToList() : result;
            }
        }

        public List<KeyValueModel> HospitalConfig(int hospitalId)
        {
            return FindHospital(hospitalId, 404).ConfigList;
        }

        /// <summary>
        /// The app sends no position here, so the last one this token sent to the hospital list is
        /// used.
        /// </summary>
        public List<HospitalModel> UrgentCareCenters(string token)
        {
            lock (_gate)
            {
                bool located = _positionsByToken.TryGetValue(token, out (double X, double Y) position);
                List<HospitalModel> result = _data.UrgentCareCenters.Select(h => Locate(h, located, position.X, position.Y)).ToList();
                return located ? result.OrderBy(h => h.Distance).ToList() : result;
            }
        }

        public int DrivingTime(double x1, double y1, double x2, double y2)
        {
            return DrivingMinutes(DistanceKm(y1, x1, y2, x2));
        }

        private HospitalModel Locate(HospitalModel h, bool located, double x, double y)
        {
            HospitalModel model = new HospitalModel
            {
                HospitalId = h.HospitalId,
                Name = h.Name,
                ShortName = h.ShortName,
                Address1 = h.Address1,
                Address2 = h.Address2,
                Community = h.Community,
                PostalCode = h.PostalCode,
                Phone = h.Phone,
                XCoord = h.XCoord,
                YCoord = h.YCoord,
                Latitude = h.Latitude,
                Longitude = h.Longitude,
                HospitalNetworkId = h.HospitalNetworkId,
                HospitalNetworkName = h.HospitalNetworkName,
                EMRTypeId = h.EMRTypeId,
                VirtualER = h.VirtualER,
                EffectiveDate = h.EffectiveDate,
                Distance = -1,
                DrivingTime = -1
            };
            if (located && h.Latitude.HasValue && h.Longitude.HasValue)
            {
                double km = DistanceKm(y, x, h.Latitude.Value, h.Longitude.Value);
                model.Distance = Math.Round(km, 1);
                model.DrivingTime = DrivingMinutes(km);
            }
            return model;
        }

        private int DrivingMinutes(double km)
        {
            return (int)Math.Ceiling(km / _speedKmh * 60.0);
        }

        private static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
        {
            const double EarthRadiusKm = 6371.0;
            double dLat = (lat2 - lat1) * Math.PI / 180.0;
            double dLon = (lon2 - lon1) * Math.PI / 180.0;
            double a = Math.Pow(Math.Sin(dLat / 2), 2)
                + Math.Cos(lat1 * Math.PI / 180.0) * Math.Cos(lat2 * Math.PI / 180.0) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// The projected pair is Web Mercator metres computed from latitude and longitude.
        /// </summary>
        private static void SetProjectedCoordinates(HospitalModel h)
        {
            if (h.Latitude.HasValue && h.Longitude.HasValue && !h.XCoord.HasValue && !h.YCoord.HasValue)
            {
                const double R = 6378137.0;
                h.XCoord = Math.Round(R * h.Longitude.Value * Math.PI / 180.0, 1);
                h.YCoord = Math.Round(R * Math.Log(Math.Tan(Math.PI / 4 + h.Latitude.Value * Math.PI / 360.0)), 1);
            }
        }

        private HospitalData FindHospital(int hospitalId, int statusIfMissing)
        {
            HospitalData hospital = _data.Hospitals.FirstOrDefault(x => x.HospitalId == hospitalId);
            if (hospital == null)
                throw new StubException(statusIfMissing, "UnknownHospital", $"Hospital {hospitalId} does not exist.");
            return hospital;
        }

        #endregion

        #region Visitors

        public string AddVisitor(VisitorModel visitor)
        {
            if (visitor == null)
                throw new StubException(400, "InvalidInput", "A visitor is required.");
            FindHospital(visitor.HospitalId, 400);

            lock (_gate)
            {
                var visit = new Visit
                {
                    Seq = _nextSeq++,
                    Uid = Guid.NewGuid().ToString("N"),
                    Visitor = visitor,
                    HospitalId = visitor.HospitalId,
                    Arrival = DateTime.UtcNow
                };
                _visits.Add(visit);
                _visitsByUid[visit.Uid] = visit;
                return visit.Uid;
            }
        }

        /// <summary>
        /// Format DDDDDDDDDDLL, then the Luhn check digit over the 10 digits, then a card already
        /// registered today, then the registry: names and birth date are checked only when sent.
        /// </summary>
        public HealthCardValidationStatus ValidateHealthCard(VisitorModel visitor)
        {
            if (visitor == null)
                throw new StubException(400, "InvalidInput", "A visitor is required.");
            HospitalData hospital = FindHospital(visitor.HospitalId, 400);

            string card = (visitor.OHIP ?? string.Empty).Trim().ToUpperInvariant();
            if (!Regex.IsMatch(card, @"^[0-9]{10}[A-Z]{2}$") || !LuhnValid(card.Substring(0, 10)))
                return HealthCardValidationStatus.Invalid;

            lock (_gate)
            {
                DateTime today = DateTime.Now.Date;
                if (_visits.Any(v => v.Visitor != null && v.CancelledAt == null && v.Arrival.ToLocalTime().Date == today
                    && string.Equals(v.Visitor.OHIP?.Trim(), card, StringComparison.OrdinalIgnoreCase)))
                    return HealthCardValidationStatus.Duplicate;
            }

            if (_healthCardServiceDown)
                return HealthCardValidationStatus.ServiceDown;
            if (!hospital.HealthCardValidation)
                return HealthCardValidationStatus.TurnedOff;

            HealthCardData entry = _data.HealthCards.FirstOrDefault(x => string.Equals(x.Number, card, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                return HealthCardValidationStatus.Invalid;
            if ((!string.IsNullOrWhiteSpace(visitor.FirstName) && !SameName(visitor.FirstName, entry.FirstName))
                || (!string.IsNullOrWhiteSpace(visitor.LastName) && !SameName(visitor.LastName, entry.LastName)))
                return HealthCardValidationStatus.InvalidName;
            if (visitor.DateOfBirth.HasValue && visitor.DateOfBirth.Value.Date != entry.BirthDate.Date)
                return HealthCardValidationStatus.InvalidBirthdate;
            return HealthCardValidationStatus.Valid;
        }

        private static bool SameName(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static bool LuhnValid(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1)
                {
                    d *= 2;
                    if (d > 9)
                        d -= 9;
                }
                sum += d;
            }
            return sum % 10 == 0;
        }

        public void SaveComplaints(string uid, List<ComplaintAnswerModel> complaints)
        {
            if (complaints == null)
                throw new StubException(400, "InvalidInput", "A complaint list is required.");
            lock (_gate)
            {
                Visit visit = FindVisit(uid);
                foreach (ComplaintAnswerModel answer in complaints)
                {
                    FollowUpQuestionModel question = _data.FollowUpQuestions.FirstOrDefault(x => x.Id == answer.FollowUpQuestionId);
                    if (question != null)
                    {
                        answer.FollowUpAnswerType = question.AnswerType;
                        answer.FollowUpQuestionLabel = question.Label;
                        answer.FollowUpQuestionDescription = question.Description;
                    }
                }
                visit.Complaints = complaints;
            }
        }

        public void SaveSurvey(string uid, List<SurveyAnswerInput> answers)
        {
            if (answers == null)
                throw new StubException(400, "InvalidInput", "A survey answer list is required.");
            lock (_gate)
            {
                FindVisit(uid).Survey = answers;
            }
        }

        public void CancelVisit(string uid)
        {
            lock (_gate)
            {
                Visit visit = FindVisit(uid);
                visit.CancelledAt ??= DateTime.UtcNow;
            }
        }

        public void TriagedNoEc(string uid)
        {
            lock (_gate)
            {
                Visit visit = FindVisit(uid);
                if (visit.CancelledAt == null)
                    visit.TriagedNoEcAt ??= DateTime.UtcNow;
            }
        }

        public PatientStatusModel Status(string uid)
        {
            lock (_gate)
            {
                Visit visit = FindVisit(uid);
                DateTime now = DateTime.UtcNow;
                Schedule(visit.HospitalId, null);

                PatientStatusCode status;
                if (visit.CancelledAt != null)
                    status = PatientStatusCode.FinalizedByCancellation;
                else if (visit.TriagedNoEcAt != null)
                    status = PatientStatusCode.TriagedNoEc;
                else if (visit.TriageStart == null || now < visit.TriageStart)
                    status = PatientStatusCode.Waiting;
                else if (now < visit.TriageEnd)
                    status = PatientStatusCode.InCurrentTriaging;
                else
                    status = PatientStatusCode.PainAssessmentComplete;
                return new PatientStatusModel { PatientStatus = status };
            }
        }

        /// <summary>
        /// Minutes until a doctor sees the visitor, never less than the driving time; -1 until the
        /// complaints are posted, 0 once cancelled.
        /// </summary>
        public int WaitTime(string uid, double drivingTime)
        {
            lock (_gate)
            {
                Visit visit = FindVisit(uid);
                if (visit.Complaints == null)
                    return -1;
                if (visit.CancelledAt != null)
                    return 0;

                Schedule(visit.HospitalId, null);
                int minutes = MinutesUntil(visit.DoctorStart ?? DateTime.UtcNow, DateTime.UtcNow);
                return Math.Max(minutes, (int)Math.Ceiling(Math.Max(drivingTime, 0)));
            }
        }

        public PatientCtasModel Ctas(string uid)
        {
            lock (_gate)
            {
                return new PatientCtasModel { Ctas = Level(FindVisit(uid)) };
            }
        }

        private Visit FindVisit(string uid)
        {
            if (uid == null || !_visitsByUid.TryGetValue(uid, out Visit visit))
                throw new StubException(404, "UnknownVisitor", $"Visitor '{uid}' does not exist.");
            return visit;
        }

        #endregion

        #region Queue

        /// <summary>
        /// CTAS-like level 1 (most urgent) to 5: from the most urgent chosen complaint (risk order
        /// 1 gives 2, 2 or 3 give 3, else 4), one more urgent for a pain rating of 8 or more, and 5
        /// for a low-risk visit with pain of 3 or less.
        /// </summary>
        private int Level(Visit visit)
        {
            int riskOrder = int.MaxValue;
            foreach (ComplaintAnswerModel answer in visit.Complaints ?? new List<ComplaintAnswerModel>())
            {
                ComplaintData complaint = _data.Complaints.FirstOrDefault(x => x.Id == answer.ComplaintId);
                if (complaint != null && complaint.CedisRiskOrder > 0)
                    riskOrder = Math.Min(riskOrder, complaint.CedisRiskOrder);
            }
            int level = riskOrder == 1 ? 2 : riskOrder <= 3 ? 3 : DefaultLevel;

            SurveyAnswerInput painAnswer = visit.Survey?.LastOrDefault(x => x.SurveyQuestionId == RetriagePainRatingQuestionId)
                ?? visit.Survey?.LastOrDefault(x => x.SurveyQuestionId == PainRatingQuestionId);
            if (painAnswer != null && int.TryParse(painAnswer.Answer, out int pain))
            {
                if (pain >= 8)
                    level = Math.Max(1, level - 1);
                else if (pain <= 3 && level == DefaultLevel)
                    level = 5;
            }
            return level;
        }

        /// <summary>
        /// Works out, from the server start, when each visit of the hospital is triaged and seen.
        /// One nurse triages in order of arrival, from CallMinutes after arrival; the hospital's
        /// doctors then take the most urgent level first, earlier triage first on a tie. A visit
        /// cancelled (or triaged elsewhere) before its turn leaves the queue at that time, so past
        /// turns never change.
        /// </summary>
        private void Schedule(int hospitalId, Visit extra)
        {
            HospitalData hospital = FindHospital(hospitalId, 404);
            List<Visit> queue = _visits.Where(x => x.HospitalId == hospitalId).ToList();
            if (extra != null)
                queue.Add(extra);
            queue = queue.OrderBy(x => x.Arrival).ThenBy(x => x.Seq).ToList();

            DateTime nurseFree = DateTime.MinValue;
            foreach (Visit visit in queue)
            {
                visit.TriageStart = visit.TriageEnd = visit.Ready = visit.DoctorStart = null;
                visit.Level = Level(visit);

                DateTime start = Max(nurseFree, visit.Arrival.AddMinutes(_clock.CallMinutes));
                if (visit.CancelledAt <= start)
                    continue;
                if (visit.TriagedNoEcAt <= start)
                {
                    visit.Ready = visit.TriagedNoEcAt;
                    continue;
                }
                visit.TriageStart = start;
                visit.TriageEnd = nurseFree = start.AddMinutes(_clock.TriageMinutes);
                visit.Ready = visit.TriageEnd;
            }

            DateTime[] doctorFree = Enumerable.Repeat(_started, Math.Max(1, hospital.Doctors)).ToArray();
            List<Visit> pending = queue.Where(x => x.Ready != null).ToList();
            while (pending.Count > 0)
            {
                int doctor = Array.IndexOf(doctorFree, doctorFree.Min());
                DateTime time = Max(doctorFree[doctor], pending.Min(x => x.Ready.Value));
                pending.RemoveAll(x => x.CancelledAt <= time);

                Visit next = pending.Where(x => x.Ready <= time).OrderBy(x => x.Level).ThenBy(x => x.Ready).ThenBy(x => x.Seq).FirstOrDefault();
                if (next == null)
                    continue;
                next.DoctorStart = time;
                doctorFree[doctor] = time.AddMinutes(_clock.DoctorMinutes);
                pending.Remove(next);
            }
        }

        /// <summary>
        /// The wait a new visitor of the default level arriving now would have.
        /// </summary>
        private int NewVisitorWaitMinutes(HospitalData hospital, DateTime now)
        {
            var probe = new Visit { Seq = int.MaxValue, HospitalId = hospital.HospitalId, Arrival = now };
            Schedule(hospital.HospitalId, probe);
            return MinutesUntil(probe.DoctorStart ?? now, now);
        }

        private static int MinutesUntil(DateTime time, DateTime now)
        {
            return Math.Max(0, (int)Math.Ceiling((time - now).TotalMinutes));
        }

        private static DateTime Max(DateTime a, DateTime b)
        {
            return a > b ? a : b;
        }

        #endregion

        #region Doctor recording

        public string StartRecording(string uid, SaveDoctorCommentRequest request)
        {
            if (request == null || request.Chunks < 0)
                throw new StubException(400, "InvalidInput", "Chunks must be 0 or more.");
            lock (_gate)
            {
                Visit visit = FindVisit(uid);
                var recording = new Recording
                {
                    StreamId = Guid.NewGuid().ToString("N"),
                    VisitorUid = visit.Uid,
                    DoctorInitials = request.DoctorInitials,
                    Chunks = request.Chunks
                };
                _recordings[recording.StreamId] = recording;
                if (recording.Chunks == 0)
                    Complete(recording);
                return recording.StreamId;
            }
        }

        /// <summary>
        /// Stores chunk n after checking its SHA-256 against the checksum sent with it; a resent
        /// chunk replaces the earlier copy. Returns the file path once every chunk is in.
        /// </summary>
        public string SaveChunk(string streamId, int n, byte[] bytes, string checksum)
        {
            lock (_gate)
            {
                if (streamId == null || !_recordings.TryGetValue(streamId, out Recording recording))
                    throw new StubException(404, "UnknownStream", $"Recording stream '{streamId}' does not exist.");
                if (n < 0 || n >= recording.Chunks)
                    throw new StubException(400, "InvalidChunk", $"Chunk {n} is outside 0..{recording.Chunks - 1}.");
                if (bytes == null)
                    throw new StubException(400, "InvalidChunk", "The 'file' part is missing.");
                string actual = Convert.ToHexString(SHA256.HashData(bytes));
                if (!string.Equals(actual, checksum?.Trim(), StringComparison.OrdinalIgnoreCase))
                    throw new StubException(400, "ChecksumMismatch", $"Chunk {n} has SHA-256 {actual.ToLowerInvariant()}, not '{checksum}'.");

                recording.Received[n] = bytes;
                if (recording.Received.Count == recording.Chunks)
                    return Complete(recording);
                return null;
            }
        }

        private string Complete(Recording recording)
        {
            byte[] all = Enumerable.Range(0, recording.Chunks).SelectMany(i => recording.Received[i]).ToArray();
            bool isWave = all.Length >= 4 && all[0] == 'R' && all[1] == 'I' && all[2] == 'F' && all[3] == 'F';
            Directory.CreateDirectory(_recordingsFolder);
            recording.FilePath = Path.Combine(_recordingsFolder, $"{recording.VisitorUid}-{recording.StreamId}{(isWave ? ".wav" : ".bin")}");
            File.WriteAllBytes(recording.FilePath, all);
            return recording.FilePath;
        }

        #endregion

        #region Types

        private class Visit
        {
            public int Seq { get; set; }
            // Null for the patients already waiting when the server starts.
            public string Uid { get; set; }
            public VisitorModel Visitor { get; set; }
            public int HospitalId { get; set; }
            public DateTime Arrival { get; set; }
            public DateTime? CancelledAt { get; set; }
            public DateTime? TriagedNoEcAt { get; set; }
            public List<ComplaintAnswerModel> Complaints { get; set; }
            public List<SurveyAnswerInput> Survey { get; set; }

            // Worked out by Schedule.
            public int Level { get; set; }
            public DateTime? TriageStart { get; set; }
            public DateTime? TriageEnd { get; set; }
            public DateTime? Ready { get; set; }
            public DateTime? DoctorStart { get; set; }
        }

        private class Recording
        {
            public string StreamId { get; set; }
            public string VisitorUid { get; set; }
            public string DoctorInitials { get; set; }
            public int Chunks { get; set; }
            public Dictionary<int, byte[]> Received { get; } = new Dictionary<int, byte[]>();
            public string FilePath { get; set; }
        }

        private class DataFile
        {
            public List<HospitalData> Hospitals { get; set; }
            public List<HospitalModel> UrgentCareCenters { get; set; }
            public List<CategoryData> Categories { get; set; }
            public List<FollowUpQuestionModel> FollowUpQuestions { get; set; }
            public List<ComplaintData> Complaints { get; set; }
            public Dictionary<string, List<QuestionModel>> Questions { get; set; }
            public List<TriageNoteModel> TriageNotes { get; set; }
            public List<string> ScreeningCountries { get; set; }
            public List<HealthCardData> HealthCards { get; set; }
        }

        private class HospitalData : HospitalModel
        {
            public int Doctors { get; set; } = 1;
            public int WaitingAtStart { get; set; }
            public bool HealthCardValidation { get; set; } = true;
            // Values are text, or JSON arrays (the Step lists) that are sent as their JSON text.
            public JsonElement Config { get; set; }
            [JsonIgnore]
            public List<KeyValueModel> ConfigList { get; set; }
        }

        private class CategoryData
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public List<CategoryAliasModel> Aliases { get; set; }
        }

        private class ComplaintData
        {
            public int Id { get; set; }
            public int CategoryId { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public int CedisRiskTypeId { get; set; }
            public int CedisRiskOrder { get; set; }
            public List<ComplaintKeywordModel> Keywords { get; set; }
            public List<ComplaintAliasModel> Aliases { get; set; }
            public List<int> FollowUps { get; set; }
        }

        private class HealthCardData
        {
            public string Number { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public DateTime BirthDate { get; set; }
        }

        #endregion
    }
}
