/*
 * Holds one complaint as shown for selection: its ids, name, description, colour and risk values,
 * a checked flag, up to four follow-up questions, and a yes flag and a no flag per question.
 * Setters for the checked flag, the questions and the flags raise PropertyChanged only on a real
 * change. The computed Exists and answered properties raise nothing, so bindings see their new
 * values only when re-read. Callers fetch questions by 1-based slot with GetFollowUpQuestion,
 * judge completeness with IsMandatoryFollowUpQuestionsAnswered, and clear answers and flags with
 * ResetFollowUpQuestionsAnswers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TalvaVioApi.Common.V1;
using Xamarin.Forms;

namespace TalvaVio.ViewModels
{
    public class ComplaintViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Four fixed slots rather than a collection; a null slot means no question there, which
        /// every Exists property and check below relies on.
        /// </summary>
        private FollowUpQuestionModel _followUpQuestion1;
        private FollowUpQuestionModel _followUpQuestion2;
        private FollowUpQuestionModel _followUpQuestion3;
        private FollowUpQuestionModel _followUpQuestion4;

        /// <summary>
        /// Each slot has separate yes and no flags; nothing in this class clears one when the other
        /// is set, so the caller keeps them exclusive.
        /// </summary>
        bool _followUpYes1Selected;
        bool _followUpNo1Selected;

        bool _followUpYes2Selected;
        bool _followUpNo2Selected;

        bool _followUpYes3Selected;
        bool _followUpNo3Selected;

        bool _followUpYes4Selected;
        bool _followUpNo4Selected;

        /// <summary>
        /// Backs IsComplaintChecked, which is independent of the follow-up state; checking a
        /// complaint neither resets nor validates its questions.
        /// </summary>
        bool _isComplaintChecked;

        /// <summary>
        /// Initialised empty so callers can add ids without a null check.
        /// </summary>
        public List<int> ComplaintAliasIds { get; set; } = new List<int>();

        public int CategoryId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Xamarin.Forms colour kept as a plain property, so changing it raises no notification.
        /// </summary>
        public Color EntryColor { get; set; }

        public int Risk { get; set; }

        public int RiskOrder { get; set; }

        public bool IsComplaintChecked
        {
            get => _isComplaintChecked;
            set
            {
                // Equal assignments are ignored, so setting the current state again fires no
                // event.
                if (_isComplaintChecked != value)
                {
                    _isComplaintChecked = value;
                    // Uses the null-conditional call, so with no listener nothing is invoked.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsComplaintChecked)));
                }
            }
        }

        public FollowUpQuestionModel FollowUpQuestion1
        {
            get => _followUpQuestion1;
            set
            {
                // Skips notification when the same question object is assigned again; replacing
                // the question does not announce FollowUpQuestion1Exists or the other computed
                // properties.
                if (_followUpQuestion1 != value)
                {
                    _followUpQuestion1 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion1)));
                    }
                }
            }
        }

        //
        // Summary:
        //     Gets or sets the Second follow-up question.
        public FollowUpQuestionModel FollowUpQuestion2
        {
            get => _followUpQuestion2;
            set
            {
                // As with slot one, only a different question object triggers notification, and
                // the slot-two Exists flag is never announced.
                if (_followUpQuestion2 != value)
                {
                    _followUpQuestion2 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion2)));
                    }
                }
            }
        }

        //
        // Summary:
        //     Gets or sets the Third follow-up question.
        public FollowUpQuestionModel FollowUpQuestion3
        {
            get => _followUpQuestion3;
            set
            {
                if (_followUpQuestion3 != value)
                {
                    _followUpQuestion3 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion3)));
                    }
                }
            }
        }

        //
        // Summary:
        //     Gets or sets the Fourth follow-up question
        public FollowUpQuestionModel FollowUpQuestion4
        {
            get => _followUpQuestion4;
            set
            {
                if (_followUpQuestion4 != value)
                {
                    _followUpQuestion4 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion4)));
                    }
                }
            }
        }

        /// <summary>
        /// True exactly when slot one holds a question; it reads the same field as
        /// FollowUpQuestion1Exists.
        /// </summary>
        public bool IsFollowUpQuestionNeededForCustom => FollowUpQuestion1 != null;

        public bool FollowUpQuestion1Exists => FollowUpQuestion1 != null;
        public bool FollowUpQuestion2Exists => FollowUpQuestion2 != null;
        public bool FollowUpQuestion3Exists => FollowUpQuestion3 != null;
        public bool FollowUpQuestion4Exists => FollowUpQuestion4 != null;


        /// <summary>
        /// True if any slot is filled; false for a complaint with no follow-ups at all.
        /// </summary>
        public bool FollowUpQuestionsExists => FollowUpQuestion1Exists ||
                                               FollowUpQuestion2Exists ||
                                               FollowUpQuestion3Exists ||
                                               FollowUpQuestion4Exists;

        public bool FollowUpQuestion1YesSelected
        {
            get => _followUpYes1Selected;
            set
            {
                // Raises only on change, so ResetFollowUpQuestionsAnswers clearing an already
                // false flag fires nothing.
                if (_followUpYes1Selected != value)
                {
                    _followUpYes1Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion1YesSelected)));
                    }
                }
            }
        }

        public bool FollowUpQuestion1NoSelected
        {
            get => _followUpNo1Selected;
            set
            {
                if (_followUpNo1Selected != value)
                {
                    _followUpNo1Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion1NoSelected)));
                    }
                }
            }
        }

        public bool FollowUpQuestion2YesSelected
        {
            get => _followUpYes2Selected;
            set
            {
                if (_followUpYes2Selected != value)
                {
                    _followUpYes2Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion2YesSelected)));
                    }
                }
            }
        }

        public bool FollowUpQuestion2NoSelected
        {
            get => _followUpNo2Selected;
            set
            {
                if (_followUpNo2Selected != value)
                {
                    _followUpNo2Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion2NoSelected)));
                    }
                }
            }
        }

        public bool FollowUpQuestion3YesSelected
        {
            get => _followUpYes3Selected;
            set
            {
                if (_followUpYes3Selected != value)
                {
                    _followUpYes3Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion3YesSelected)));
                    }
                }
            }
        }

        public bool FollowUpQuestion3NoSelected
        {
            get => _followUpNo3Selected;
            set
            {
                if (_followUpNo3Selected != value)
                {
                    _followUpNo3Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion3NoSelected)));
                    }
                }
            }
        }

        public bool FollowUpQuestion4YesSelected
        {
            get => _followUpYes4Selected;
            set
            {
                if (_followUpYes4Selected != value)
                {
                    _followUpYes4Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion4YesSelected)));
                    }
                }
            }
        }
        public bool FollowUpQuestion4NoSelected
        {
            get => _followUpNo4Selected;
            set
            {
                if (_followUpNo4Selected != value)
                {
                    _followUpNo4Selected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(nameof(FollowUpQuestion4NoSelected)));
                    }
                }
            }
        }

        /// <summary>
        /// Recomputed from the four slots on every read; it is not cached and raises no change
        /// event.
        /// </summary>
        public bool IsMandatoryFollowUpQuestionsAnswered
        {
            get
            {
                // A question counts as required when it is Mandatory or a yes/no (IsBool)
                // question, and as passed when its Answer has any non-whitespace text; the
                // selection flags are not consulted.
                int mandatoryQuestionsCount = 0;
                int mandatoryQuestionsPassedCount = 0;

                // Empty slots are skipped entirely and add to neither count.
                if (FollowUpQuestion1 != null)
                {
                    if (FollowUpQuestion1.Mandatory || FollowUpQuestion1.IsBool)
                    {
                        mandatoryQuestionsCount++;

                        // An answer of only spaces counts as not given.
                        if (!string.IsNullOrWhiteSpace(FollowUpQuestion1.Answer))
                        {
                            mandatoryQuestionsPassedCount++;
                        }
                    }
                }

                // Slots are checked independently, so a gap such as an empty slot 2 with a filled
                // slot 3 is handled the same way.
                if (FollowUpQuestion2 != null)
                {
                    if (FollowUpQuestion2.Mandatory || FollowUpQuestion2.IsBool)
                    {
                        mandatoryQuestionsCount++;

                        if (!string.IsNullOrWhiteSpace(FollowUpQuestion2.Answer))
                        {
                            mandatoryQuestionsPassedCount++;
                        }
                    }
                }

                if (FollowUpQuestion3 != null)
                {
                    if (FollowUpQuestion3.Mandatory || FollowUpQuestion3.IsBool)
                    {
                        mandatoryQuestionsCount++;

                        if (!string.IsNullOrWhiteSpace(FollowUpQuestion3.Answer))
                        {
                            mandatoryQuestionsPassedCount++;
                        }
                    }
                }

                if (FollowUpQuestion4 != null)
                {
                    if (FollowUpQuestion4.Mandatory || FollowUpQuestion4.IsBool)
                    {
                        mandatoryQuestionsCount++;

                        if (!string.IsNullOrWhiteSpace(FollowUpQuestion4.Answer))
                        {
                            mandatoryQuestionsPassedCount++;
                        }
                    }
                }

                // Example: slot 1 Mandatory with Answer "Yes", slot 2 IsBool with Answer null,
                // slot 3 optional and unanswered, and slot 4 empty give counts of 2 and 1, so the
                // result is false. With no required questions both counts are 0 and the result is
                // true.
                return mandatoryQuestionsPassedCount == mandatoryQuestionsCount;
            }
        }

        /// <summary>
        /// Maps a 1-based slot number to its question; the returned field is null when that slot is
        /// empty.
        /// </summary>
        public FollowUpQuestionModel GetFollowUpQuestion(int index)
        {
            switch (index)
            {
                case 1:
                    return FollowUpQuestion1;

                case 2:
                    return FollowUpQuestion2;

                case 3:
                    return FollowUpQuestion3;

                case 4:
                    return FollowUpQuestion4;
            }

            // Any index outside 1 to 4, including 0, throws IndexOutOfRangeException instead of
            // returning null.
            throw new System.IndexOutOfRangeException();
        }

        /// <summary>
        /// Clears answers on filled slots and both selection flags on every slot, filled or not;
        /// the question objects stay, so the Exists properties are unchanged.
        /// </summary>
        public void ResetFollowUpQuestionsAnswers()
        {
            if (FollowUpQuestion1 != null)
            {
                // Set to null rather than empty text; IsMandatoryFollowUpQuestionsAnswered then
                // counts this question as unanswered.
                FollowUpQuestion1.Answer = null;
            }

            // Flags are cleared even when the slot is empty, since they are stored apart from the
            // question.
            FollowUpQuestion1NoSelected = false;
            FollowUpQuestion1YesSelected = false;

            if (FollowUpQuestion2 != null)
            {
                FollowUpQuestion2.Answer = null;
            }

            FollowUpQuestion2NoSelected = false;
            FollowUpQuestion2YesSelected = false;

            if (FollowUpQuestion3 != null)
            {
                FollowUpQuestion3.Answer = null;
            }

            FollowUpQuestion3NoSelected = false;
            FollowUpQuestion3YesSelected = false;

            if (FollowUpQuestion4 != null)
            {
                FollowUpQuestion4.Answer = null;
            }

            FollowUpQuestion4NoSelected = false;
            FollowUpQuestion4YesSelected = false;
        }


        /// <summary>
        /// Returns Name, or null when it is unset, wherever the object is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
