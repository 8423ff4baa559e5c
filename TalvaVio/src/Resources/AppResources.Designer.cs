namespace TalvaVio.Resources {
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class AppResources {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        internal AppResources() {
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new System.Resources.ResourceManager("TalvaVio.Resources.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string AgePage_PleaseEnterYourAge {
            get {
                return ResourceManager.GetString("AgePage_PleaseEnterYourAge", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_AddedAllergies {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_AddedAllergies", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_AllergyWasAdded {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_AllergyWasAdded", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_AllergyWasRemoved {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_AllergyWasRemoved", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_CustomMedication {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_CustomMedication", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_IDoNotSeeMyAllergies {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_IDoNotSeeMyAllergies", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_PleaseEnterYourMedication {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_PleaseEnterYourMedication", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_PleaseSelectWhatYouAreAllergicTo {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_PleaseSelectWhatYouAreAllergicTo", resourceCulture);
            }
        }
        internal static string AllergiesDescPageV2_SearchForAllergy {
            get {
                return ResourceManager.GetString("AllergiesDescPageV2_SearchForAllergy", resourceCulture);
            }
        }
        internal static string AllergyPage_DoYouHaveAnyAllergies {
            get {
                return ResourceManager.GetString("AllergyPage_DoYouHaveAnyAllergies", resourceCulture);
            }
        }
        internal static string AlternateCarePage_Address {
            get {
                return ResourceManager.GetString("AlternateCarePage_Address", resourceCulture);
            }
        }
        internal static string AlternateCarePage_ContinueToEr {
            get {
                return ResourceManager.GetString("AlternateCarePage_ContinueToEr", resourceCulture);
            }
        }
        internal static string AlternateCarePage_DrivingDistance {
            get {
                return ResourceManager.GetString("AlternateCarePage_DrivingDistance", resourceCulture);
            }
        }
        internal static string AlternateCarePage_ExpectedWaitTime {
            get {
                return ResourceManager.GetString("AlternateCarePage_ExpectedWaitTime", resourceCulture);
            }
        }
        internal static string AlternateCarePage_HospitalNetwork {
            get {
                return ResourceManager.GetString("AlternateCarePage_HospitalNetwork", resourceCulture);
            }
        }
        internal static string AlternateCarePage_LearnMore {
            get {
                return ResourceManager.GetString("AlternateCarePage_LearnMore", resourceCulture);
            }
        }
        internal static string AlternateCarePage_PhoneNumber {
            get {
                return ResourceManager.GetString("AlternateCarePage_PhoneNumber", resourceCulture);
            }
        }
        internal static string AlternateCarePage_SeekingCareDescription {
            get {
                return ResourceManager.GetString("AlternateCarePage_SeekingCareDescription", resourceCulture);
            }
        }
        internal static string AlternateCarePage_UrgentCare {
            get {
                return ResourceManager.GetString("AlternateCarePage_UrgentCare", resourceCulture);
            }
        }
        internal static string AlternateCarePage_UrgentCareDescription {
            get {
                return ResourceManager.GetString("AlternateCarePage_UrgentCareDescription", resourceCulture);
            }
        }
        internal static string AlternateCarePage_VirtualEr {
            get {
                return ResourceManager.GetString("AlternateCarePage_VirtualEr", resourceCulture);
            }
        }
        internal static string AlternateCarePage_VirtualErDescription {
            get {
                return ResourceManager.GetString("AlternateCarePage_VirtualErDescription", resourceCulture);
            }
        }
        internal static string AlternateCarePage_WeHaveDeterminedYouToBeLowRiskPatient {
            get {
                return ResourceManager.GetString("AlternateCarePage_WeHaveDeterminedYouToBeLowRiskPatient", resourceCulture);
            }
        }
        internal static string AlternateCarePage_WouldYouLikeToSeekFasterCareAtAlternateFacility {
            get {
                return ResourceManager.GetString("AlternateCarePage_WouldYouLikeToSeekFasterCareAtAlternateFacility", resourceCulture);
            }
        }
        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        internal static string AtEmergencyPage_AppCurrentlyOnlyAvailableInHospitalWaitingRoom {
            get {
                return ResourceManager.GetString("AtEmergencyPage_AppCurrentlyOnlyAvailableInHospitalWaitingRoom", resourceCulture);
            }
        }
        internal static string AtEmergencyPage_AreYouAtYourLocalEmergencyDepartment {
            get {
                return ResourceManager.GetString("AtEmergencyPage_AreYouAtYourLocalEmergencyDepartment", resourceCulture);
            }
        }
        internal static string AtHomePage_AppCurrentlyNotAvailableForAtHomeUse {
            get {
                return ResourceManager.GetString("AtHomePage_AppCurrentlyNotAvailableForAtHomeUse", resourceCulture);
            }
        }
        internal static string AtHomePage_PleaseGoToTheEmergencyRoomOfYourChoice {
            get {
                return ResourceManager.GetString("AtHomePage_PleaseGoToTheEmergencyRoomOfYourChoice", resourceCulture);
            }
        }
        internal static string BleedingDescPage_HowMuchAreYouBleeding {
            get {
                return ResourceManager.GetString("BleedingDescPage_HowMuchAreYouBleeding", resourceCulture);
            }
        }
        internal static string BleedingDescPage_Mild {
            get {
                return ResourceManager.GetString("BleedingDescPage_Mild", resourceCulture);
            }
        }
        internal static string BleedingDescPage_MildDescription {
            get {
                return ResourceManager.GetString("BleedingDescPage_MildDescription", resourceCulture);
            }
        }
        internal static string BleedingDescPage_Moderate {
            get {
                return ResourceManager.GetString("BleedingDescPage_Moderate", resourceCulture);
            }
        }
        internal static string BleedingDescPage_ModerateDescription {
            get {
                return ResourceManager.GetString("BleedingDescPage_ModerateDescription", resourceCulture);
            }
        }
        internal static string BleedingDescPage_Severe {
            get {
                return ResourceManager.GetString("BleedingDescPage_Severe", resourceCulture);
            }
        }
        internal static string BleedingDescPage_SevereDescription {
            get {
                return ResourceManager.GetString("BleedingDescPage_SevereDescription", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_AreYouCurrentlyBeingTreatedForBloodDisorder {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_AreYouCurrentlyBeingTreatedForBloodDisorder", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_BleedingDisorderDescription {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_BleedingDisorderDescription", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_BloodDyscrasia {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_BloodDyscrasia", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_CommonBleedingDisorderExamples {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_CommonBleedingDisorderExamples", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_FactorDeficiencies {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_FactorDeficiencies", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_Hemophilia {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_Hemophilia", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_LearnMoreAboutBleedingDisorder {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_LearnMoreAboutBleedingDisorder", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_VonWillebrandSDisease {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_VonWillebrandSDisease", resourceCulture);
            }
        }
        internal static string BleedingDisorderPage_WhatIsBleedingDisorder {
            get {
                return ResourceManager.GetString("BleedingDisorderPage_WhatIsBleedingDisorder", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_AreYouTakingBloodThinners {
            get {
                return ResourceManager.GetString("BloodThinnersPage_AreYouTakingBloodThinners", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_BloodThinners {
            get {
                return ResourceManager.GetString("BloodThinnersPage_BloodThinners", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_CommonExamplesInclude {
            get {
                return ResourceManager.GetString("BloodThinnersPage_CommonExamplesInclude", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_Coumadin {
            get {
                return ResourceManager.GetString("BloodThinnersPage_Coumadin", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_Eliquis {
            get {
                return ResourceManager.GetString("BloodThinnersPage_Eliquis", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_LearnMoreAboutBleedingDisorder {
            get {
                return ResourceManager.GetString("BloodThinnersPage_LearnMoreAboutBleedingDisorder", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_Praxada {
            get {
                return ResourceManager.GetString("BloodThinnersPage_Praxada", resourceCulture);
            }
        }
        internal static string BloodThinnersPage_Xarelto {
            get {
                return ResourceManager.GetString("BloodThinnersPage_Xarelto", resourceCulture);
            }
        }
        internal static string CalenderView_Answer1Placeholder {
            get {
                return ResourceManager.GetString("CalenderView_Answer1Placeholder", resourceCulture);
            }
        }
        internal static string CalenderView_ICanNot {
            get {
                return ResourceManager.GetString("CalenderView_ICanNot", resourceCulture);
            }
        }
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        internal static string CancelPage_AreYouSureYouWantToCancelYourVisit {
            get {
                return ResourceManager.GetString("CancelPage_AreYouSureYouWantToCancelYourVisit", resourceCulture);
            }
        }
        internal static string CancelPage_Attention {
            get {
                return ResourceManager.GetString("CancelPage_Attention", resourceCulture);
            }
        }
        internal static string CancelPage_CancelingYourVisitInTalvaVioDoesNotCancelYourVisitWithHospital {
            get {
                return ResourceManager.GetString("CancelPage_CancelingYourVisitInTalvaVioDoesNotCancelYourVisitWithHospital", resourceCulture);
            }
        }
        internal static string CancelPage_CancelVisit {
            get {
                return ResourceManager.GetString("CancelPage_CancelVisit", resourceCulture);
            }
        }
        internal static string CancelPage_DoNotLeaveHospitalUnlessToldByMemberOfStaff {
            get {
                return ResourceManager.GetString("CancelPage_DoNotLeaveHospitalUnlessToldByMemberOfStaff", resourceCulture);
            }
        }
        internal static string CancelPage_IfYouCancelYourVisitYourInformationWillBeLost {
            get {
                return ResourceManager.GetString("CancelPage_IfYouCancelYourVisitYourInformationWillBeLost", resourceCulture);
            }
        }
        internal static string ChemicalDescPage_WhatChemical {
            get {
                return ResourceManager.GetString("ChemicalDescPage_WhatChemical", resourceCulture);
            }
        }
        internal static string ChemicalsPage_HaveYouBeenExposedToAnyHarmfulChemicals {
            get {
                return ResourceManager.GetString("ChemicalsPage_HaveYouBeenExposedToAnyHarmfulChemicals", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_Description {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_Description", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_DoctorInitials {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_DoctorInitials", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_IAgreeToRecording {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_IAgreeToRecording", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_PleaseTryAgainToSubmitYourRecording {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_PleaseTryAgainToSubmitYourRecording", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_ProcessingCompletedPleaseSubmitYourRecording {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_ProcessingCompletedPleaseSubmitYourRecording", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_ProcessingYourRecording {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_ProcessingYourRecording", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_Recording {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_Recording", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_RecordingSuccessfullySubmitted {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_RecordingSuccessfullySubmitted", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_Submitting {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_Submitting", resourceCulture);
            }
        }
        internal static string ChestPainStudyPage_Title {
            get {
                return ResourceManager.GetString("ChestPainStudyPage_Title", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPage_PleaseEnterAnyOtherMedicalConditionYouAreCurrentlyBeingTreatedFor {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPage_PleaseEnterAnyOtherMedicalConditionYouAreCurrentlyBeingTreatedFor", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_AddedConditions {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_AddedConditions", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_ConditionWasAdded {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_ConditionWasAdded", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_ConditionWasRemoved {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_ConditionWasRemoved", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_CustomCondition {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_CustomCondition", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_IDoNotSeeMyCondition {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_IDoNotSeeMyCondition", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_MedicalHistory {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_MedicalHistory", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_PleaseEnterYourCondition {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_PleaseEnterYourCondition", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_SearchForCondition {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_SearchForCondition", resourceCulture);
            }
        }
        internal static string ChronicIllnessDescPageV2_SelectConditionsYouAreBeingTreateFor {
            get {
                return ResourceManager.GetString("ChronicIllnessDescPageV2_SelectConditionsYouAreBeingTreateFor", resourceCulture);
            }
        }
        internal static string ChronicIllnessPage_AreYouCurrentlyBeingTreatedForAnyMedicalConditions {
            get {
                return ResourceManager.GetString("ChronicIllnessPage_AreYouCurrentlyBeingTreatedForAnyMedicalConditions", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_AreYouExperiencingTwoOrMoreOfTheFollowing {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_AreYouExperiencingTwoOrMoreOfTheFollowing", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_CoolOrColdFingersOrToes {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_CoolOrColdFingersOrToes", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_InabilityToMoveFingersOrToes {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_InabilityToMoveFingersOrToes", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_NumbnessOrTingling {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_NumbnessOrTingling", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_PaleOrBluishColoredFingerOrToenails {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_PaleOrBluishColoredFingerOrToenails", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_SeverePainWhenMovingFingersOrToes {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_SeverePainWhenMovingFingersOrToes", resourceCulture);
            }
        }
        internal static string CirculatoryStatusPage_SwellingInFingersOrToes {
            get {
                return ResourceManager.GetString("CirculatoryStatusPage_SwellingInFingersOrToes", resourceCulture);
            }
        }
        internal static string ComplaintPage1_ComplaintSearchPlaceholder {
            get {
                return ResourceManager.GetString("ComplaintPage1_ComplaintSearchPlaceholder", resourceCulture);
            }
        }
        internal static string ComplaintPage1_DoNotExaggerateYourSymptoms {
            get {
                return ResourceManager.GetString("ComplaintPage1_DoNotExaggerateYourSymptoms", resourceCulture);
            }
        }
        internal static string ComplaintPage1_ItCanDelayTheProcessingAndAffectYourWaitTime {
            get {
                return ResourceManager.GetString("ComplaintPage1_ItCanDelayTheProcessingAndAffectYourWaitTime", resourceCulture);
            }
        }
        internal static string ComplaintPage1_KeepDescriptionShort {
            get {
                return ResourceManager.GetString("ComplaintPage1_KeepDescriptionShort", resourceCulture);
            }
        }
        internal static string ComplaintPage1_WhyAreYouSeekingCareToday {
            get {
                return ResourceManager.GetString("ComplaintPage1_WhyAreYouSeekingCareToday", resourceCulture);
            }
        }
        internal static string ComplaintPage1_WriteShortDescription {
            get {
                return ResourceManager.GetString("ComplaintPage1_WriteShortDescription", resourceCulture);
            }
        }
        internal static string ComplaintPage2_SelectOneOption {
            get {
                return ResourceManager.GetString("ComplaintPage2_SelectOneOption", resourceCulture);
            }
        }
        internal static string ComplaintPage2_SelectOnlyOneOption {
            get {
                return ResourceManager.GetString("ComplaintPage2_SelectOnlyOneOption", resourceCulture);
            }
        }
        internal static string ComplaintPage2_WhatIsTheReasonYouAreSeekingCareMostRelatedTo {
            get {
                return ResourceManager.GetString("ComplaintPage2_WhatIsTheReasonYouAreSeekingCareMostRelatedTo", resourceCulture);
            }
        }
        internal static string ComplaintPage3_IDoNotSeeMyReasonForVisit {
            get {
                return ResourceManager.GetString("ComplaintPage3_IDoNotSeeMyReasonForVisit", resourceCulture);
            }
        }
        internal static string ComplaintPage3_ReasonsForVisitAreLimitedTo2Selections {
            get {
                return ResourceManager.GetString("ComplaintPage3_ReasonsForVisitAreLimitedTo2Selections", resourceCulture);
            }
        }
        internal static string ComplaintPage3_SelectUpTo2MainReasons {
            get {
                return ResourceManager.GetString("ComplaintPage3_SelectUpTo2MainReasons", resourceCulture);
            }
        }
        internal static string ComplaintPage4_SelectAllThatApply {
            get {
                return ResourceManager.GetString("ComplaintPage4_SelectAllThatApply", resourceCulture);
            }
        }
        internal static string ComplaintsChangedPage_HasReasonYouAreSeekingCareChanged {
            get {
                return ResourceManager.GetString("ComplaintsChangedPage_HasReasonYouAreSeekingCareChanged", resourceCulture);
            }
        }
        internal static string ConditionPage_Improved {
            get {
                return ResourceManager.GetString("ConditionPage_Improved", resourceCulture);
            }
        }
        internal static string ConditionPage_Unchanged {
            get {
                return ResourceManager.GetString("ConditionPage_Unchanged", resourceCulture);
            }
        }
        internal static string ConditionPage_WhichOfFollowingBestDescribesYourCondition {
            get {
                return ResourceManager.GetString("ConditionPage_WhichOfFollowingBestDescribesYourCondition", resourceCulture);
            }
        }
        internal static string ConditionPage_Worsened {
            get {
                return ResourceManager.GetString("ConditionPage_Worsened", resourceCulture);
            }
        }
        internal static string ConfirmationPage_AreYouSure {
            get {
                return ResourceManager.GetString("ConfirmationPage_AreYouSure", resourceCulture);
            }
        }
        internal static string ConfirmationPage_MakeChanges {
            get {
                return ResourceManager.GetString("ConfirmationPage_MakeChanges", resourceCulture);
            }
        }
        internal static string ConfirmationPage_OnceYouSubmitYourInformation {
            get {
                return ResourceManager.GetString("ConfirmationPage_OnceYouSubmitYourInformation", resourceCulture);
            }
        }
        internal static string ConfirmationPage_SendToNurse {
            get {
                return ResourceManager.GetString("ConfirmationPage_SendToNurse", resourceCulture);
            }
        }
        internal static string ConsentPage_Agree {
            get {
                return ResourceManager.GetString("ConsentPage_Agree", resourceCulture);
            }
        }
        internal static string ConsentPage_Description1 {
            get {
                return ResourceManager.GetString("ConsentPage_Description1", resourceCulture);
            }
        }
        internal static string ConsentPage_Description2 {
            get {
                return ResourceManager.GetString("ConsentPage_Description2", resourceCulture);
            }
        }
        internal static string ConsentPage_DontAgree {
            get {
                return ResourceManager.GetString("ConsentPage_DontAgree", resourceCulture);
            }
        }
        internal static string ConsentPage_ReadUnderstandAgree {
            get {
                return ResourceManager.GetString("ConsentPage_ReadUnderstandAgree", resourceCulture);
            }
        }
        internal static string ConsentPage_WeAreCurrentlyTestingApp {
            get {
                return ResourceManager.GetString("ConsentPage_WeAreCurrentlyTestingApp", resourceCulture);
            }
        }
        internal static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        internal static string DisabilityDescPage_PleaseEnterYourDisability {
            get {
                return ResourceManager.GetString("DisabilityDescPage_PleaseEnterYourDisability", resourceCulture);
            }
        }
        internal static string DisabilityPage_DoYouSufferFromDisability {
            get {
                return ResourceManager.GetString("DisabilityPage_DoYouSufferFromDisability", resourceCulture);
            }
        }
        internal static string DonNotKnow {
            get {
                return ResourceManager.GetString("DonNotKnow", resourceCulture);
            }
        }
        internal static string ElapsedPage_AppWaitTimesAreApproximate {
            get {
                return ResourceManager.GetString("ElapsedPage_AppWaitTimesAreApproximate", resourceCulture);
            }
        }
        internal static string ElapsedPage_ChestPainStudy {
            get {
                return ResourceManager.GetString("ElapsedPage_ChestPainStudy", resourceCulture);
            }
        }
        internal static string ElapsedPage_DoNotHarassHospitalStaffAboutYourWaitTime {
            get {
                return ResourceManager.GetString("ElapsedPage_DoNotHarassHospitalStaffAboutYourWaitTime", resourceCulture);
            }
        }
        internal static string ElapsedPage_PleaseWaitToBeCalled {
            get {
                return ResourceManager.GetString("ElapsedPage_PleaseWaitToBeCalled", resourceCulture);
            }
        }
        internal static string ElapsedPage_ThankYouForUsingApp {
            get {
                return ResourceManager.GetString("ElapsedPage_ThankYouForUsingApp", resourceCulture);
            }
        }
        internal static string ElapsedPage_YourPredictedWaitTimeHasElapsed {
            get {
                return ResourceManager.GetString("ElapsedPage_YourPredictedWaitTimeHasElapsed", resourceCulture);
            }
        }
        internal static string EpicRegistrationPage_DoYouHaveEpicMyChartAccount {
            get {
                return ResourceManager.GetString("EpicRegistrationPage_DoYouHaveEpicMyChartAccount", resourceCulture);
            }
        }
        internal static string ERDescPage_When {
            get {
                return ResourceManager.GetString("ERDescPage_When", resourceCulture);
            }
        }
        internal static string ERDescPage_Why {
            get {
                return ResourceManager.GetString("ERDescPage_Why", resourceCulture);
            }
        }
        internal static string ERPage_HaveYouBeenToTheErInTheLastWeek {
            get {
                return ResourceManager.GetString("ERPage_HaveYouBeenToTheErInTheLastWeek", resourceCulture);
            }
        }
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        internal static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        internal static string FeverPage_DoYouHaveFever {
            get {
                return ResourceManager.GetString("FeverPage_DoYouHaveFever", resourceCulture);
            }
        }
        internal static string FeverPage_Fever {
            get {
                return ResourceManager.GetString("FeverPage_Fever", resourceCulture);
            }
        }
        internal static string FeverPage_NoFever {
            get {
                return ResourceManager.GetString("FeverPage_NoFever", resourceCulture);
            }
        }
        internal static string GenderPage_SelectYourSex {
            get {
                return ResourceManager.GetString("GenderPage_SelectYourSex", resourceCulture);
            }
        }
        internal static string GenderPage_SelectYourSexAssignedAtBirth {
            get {
                return ResourceManager.GetString("GenderPage_SelectYourSexAssignedAtBirth", resourceCulture);
            }
        }
        internal static string GetStarted {
            get {
                return ResourceManager.GetString("GetStarted", resourceCulture);
            }
        }
        internal static string HeartDeseasePage_DoYouHaveAHistoryOfHeartDeseaseOrStroke {
            get {
                return ResourceManager.GetString("HeartDeseasePage_DoYouHaveAHistoryOfHeartDeseaseOrStroke", resourceCulture);
            }
        }
        internal static string HelpPage_Faq {
            get {
                return ResourceManager.GetString("HelpPage_Faq", resourceCulture);
            }
        }
        internal static string HelpPage_FaqDescription1 {
            get {
                return ResourceManager.GetString("HelpPage_FaqDescription1", resourceCulture);
            }
        }
        internal static string HelpPage_FaqDescription2 {
            get {
                return ResourceManager.GetString("HelpPage_FaqDescription2", resourceCulture);
            }
        }
        internal static string HelpPage_Help {
            get {
                return ResourceManager.GetString("HelpPage_Help", resourceCulture);
            }
        }
        internal static string HelpPage_IfYouAreExperiencingDifficultiesWithApp {
            get {
                return ResourceManager.GetString("HelpPage_IfYouAreExperiencingDifficultiesWithApp", resourceCulture);
            }
        }
        internal static string HelpPage_PleaseCall911OrGoToYourNearestEmergencyDepartment {
            get {
                return ResourceManager.GetString("HelpPage_PleaseCall911OrGoToYourNearestEmergencyDepartment", resourceCulture);
            }
        }
        internal static string HelpPage_SubmitTicket {
            get {
                return ResourceManager.GetString("HelpPage_SubmitTicket", resourceCulture);
            }
        }
        internal static string HighRiskWaitPage_CancelVisit {
            get {
                return ResourceManager.GetString("HighRiskWaitPage_CancelVisit", resourceCulture);
            }
        }
        internal static string HighRiskWaitPage_ForYourSafetyGoToTheErAsSoonAsPossible {
            get {
                return ResourceManager.GetString("HighRiskWaitPage_ForYourSafetyGoToTheErAsSoonAsPossible", resourceCulture);
            }
        }
        internal static string HighRiskWaitPage_HospitalInformation {
            get {
                return ResourceManager.GetString("HighRiskWaitPage_HospitalInformation", resourceCulture);
            }
        }
        internal static string HighRiskWaitPage_PleaseGoToTheEr {
            get {
                return ResourceManager.GetString("HighRiskWaitPage_PleaseGoToTheEr", resourceCulture);
            }
        }
        internal static string HospitalDetailPage_Address {
            get {
                return ResourceManager.GetString("HospitalDetailPage_Address", resourceCulture);
            }
        }
        internal static string HospitalDetailPage_ErLocation {
            get {
                return ResourceManager.GetString("HospitalDetailPage_ErLocation", resourceCulture);
            }
        }
        internal static string HospitalDetailPage_HospitalInformation {
            get {
                return ResourceManager.GetString("HospitalDetailPage_HospitalInformation", resourceCulture);
            }
        }
        internal static string HospitalDetailPage_Parking {
            get {
                return ResourceManager.GetString("HospitalDetailPage_Parking", resourceCulture);
            }
        }
        internal static string HospitalNotePage_AreYouInjured {
            get {
                return ResourceManager.GetString("HospitalNotePage_AreYouInjured", resourceCulture);
            }
        }
        internal static string HospitalNotePage_DoYouHaveAnyConcerns {
            get {
                return ResourceManager.GetString("HospitalNotePage_DoYouHaveAnyConcerns", resourceCulture);
            }
        }
        internal static string HospitalNotePage_HowAreYouFeeling {
            get {
                return ResourceManager.GetString("HospitalNotePage_HowAreYouFeeling", resourceCulture);
            }
        }
        internal static string HospitalNotePage_TellUsMoreAboutWhyYouAreGoingToEr {
            get {
                return ResourceManager.GetString("HospitalNotePage_TellUsMoreAboutWhyYouAreGoingToEr", resourceCulture);
            }
        }
        internal static string HospitalNotePage_TypeHere {
            get {
                return ResourceManager.GetString("HospitalNotePage_TypeHere", resourceCulture);
            }
        }
        internal static string HospitalNotePage_WhatHappenedLeadingUpToYourVisitToday {
            get {
                return ResourceManager.GetString("HospitalNotePage_WhatHappenedLeadingUpToYourVisitToday", resourceCulture);
            }
        }
        internal static string HospitalSelectionPage_Address {
            get {
                return ResourceManager.GetString("HospitalSelectionPage_Address", resourceCulture);
            }
        }
        internal static string HospitalSelectionPage_DrivingTime {
            get {
                return ResourceManager.GetString("HospitalSelectionPage_DrivingTime", resourceCulture);
            }
        }
        internal static string HospitalSelectionPage_ExpectedWaitTime {
            get {
                return ResourceManager.GetString("HospitalSelectionPage_ExpectedWaitTime", resourceCulture);
            }
        }
        internal static string HospitalSelectionPage_IDoNotSeeMyHospital {
            get {
                return ResourceManager.GetString("HospitalSelectionPage_IDoNotSeeMyHospital", resourceCulture);
            }
        }
        internal static string HospitalSelectionPage_PhoneNumber {
            get {
                return ResourceManager.GetString("HospitalSelectionPage_PhoneNumber", resourceCulture);
            }
        }
        internal static string HospitalSelectionPage_SelectEmergencyDepartmentYouAreCurrentlyAt {
            get {
                return ResourceManager.GetString("HospitalSelectionPage_SelectEmergencyDepartmentYouAreCurrentlyAt", resourceCulture);
            }
        }
        internal static string Hour {
            get {
                return ResourceManager.GetString("Hour", resourceCulture);
            }
        }
        internal static string HourAbbreviated {
            get {
                return ResourceManager.GetString("HourAbbreviated", resourceCulture);
            }
        }
        internal static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        internal static string HoursAbbreviated {
            get {
                return ResourceManager.GetString("HoursAbbreviated", resourceCulture);
            }
        }
        internal static string IDGenderPage_Agender {
            get {
                return ResourceManager.GetString("IDGenderPage_Agender", resourceCulture);
            }
        }
        internal static string IDGenderPage_ChooseNotToDisclose {
            get {
                return ResourceManager.GetString("IDGenderPage_ChooseNotToDisclose", resourceCulture);
            }
        }
        internal static string IDGenderPage_GenderFluid {
            get {
                return ResourceManager.GetString("IDGenderPage_GenderFluid", resourceCulture);
            }
        }
        internal static string IDGenderPage_Intersex {
            get {
                return ResourceManager.GetString("IDGenderPage_Intersex", resourceCulture);
            }
        }
        internal static string IDGenderPage_NonBinary {
            get {
                return ResourceManager.GetString("IDGenderPage_NonBinary", resourceCulture);
            }
        }
        internal static string IDGenderPage_Other {
            get {
                return ResourceManager.GetString("IDGenderPage_Other", resourceCulture);
            }
        }
        internal static string IDGenderPage_SelectYourIdentifiedGender {
            get {
                return ResourceManager.GetString("IDGenderPage_SelectYourIdentifiedGender", resourceCulture);
            }
        }
        internal static string IDGenderPage_TransgenderFemale {
            get {
                return ResourceManager.GetString("IDGenderPage_TransgenderFemale", resourceCulture);
            }
        }
        internal static string IDGenderPage_TransgenderMale {
            get {
                return ResourceManager.GetString("IDGenderPage_TransgenderMale", resourceCulture);
            }
        }
        internal static string IDGenderPage_TwoSpirit {
            get {
                return ResourceManager.GetString("IDGenderPage_TwoSpirit", resourceCulture);
            }
        }
        internal static string IDGenderQuestionPage_DoYouWantToIdentifyYourGender {
            get {
                return ResourceManager.GetString("IDGenderQuestionPage_DoYouWantToIdentifyYourGender", resourceCulture);
            }
        }
        internal static string ImmunoPage_AntiRejectionDrugs {
            get {
                return ResourceManager.GetString("ImmunoPage_AntiRejectionDrugs", resourceCulture);
            }
        }
        internal static string ImmunoPage_AreYouCurrentlyImmunocompromised {
            get {
                return ResourceManager.GetString("ImmunoPage_AreYouCurrentlyImmunocompromised", resourceCulture);
            }
        }
        internal static string ImmunoPage_BoneMarrowTransplant {
            get {
                return ResourceManager.GetString("ImmunoPage_BoneMarrowTransplant", resourceCulture);
            }
        }
        internal static string ImmunoPage_Chemotherapy {
            get {
                return ResourceManager.GetString("ImmunoPage_Chemotherapy", resourceCulture);
            }
        }
        internal static string ImmunoPage_ChronicDiseases {
            get {
                return ResourceManager.GetString("ImmunoPage_ChronicDiseases", resourceCulture);
            }
        }
        internal static string ImmunoPage_ChronicHeartDisease {
            get {
                return ResourceManager.GetString("ImmunoPage_ChronicHeartDisease", resourceCulture);
            }
        }
        internal static string ImmunoPage_Corticosteroids {
            get {
                return ResourceManager.GetString("ImmunoPage_Corticosteroids", resourceCulture);
            }
        }
        internal static string ImmunoPage_Description {
            get {
                return ResourceManager.GetString("ImmunoPage_Description", resourceCulture);
            }
        }
        internal static string ImmunoPage_DiseaseModifyingAntirheumaticDrugs {
            get {
                return ResourceManager.GetString("ImmunoPage_DiseaseModifyingAntirheumaticDrugs", resourceCulture);
            }
        }
        internal static string ImmunoPage_HivAids {
            get {
                return ResourceManager.GetString("ImmunoPage_HivAids", resourceCulture);
            }
        }
        internal static string ImmunoPage_ImmuneSuppresants {
            get {
                return ResourceManager.GetString("ImmunoPage_ImmuneSuppresants", resourceCulture);
            }
        }
        internal static string ImmunoPage_LearnMoreAboutImmunocompromise {
            get {
                return ResourceManager.GetString("ImmunoPage_LearnMoreAboutImmunocompromise", resourceCulture);
            }
        }
        internal static string ImmunoPage_LeukemiaLymphoma {
            get {
                return ResourceManager.GetString("ImmunoPage_LeukemiaLymphoma", resourceCulture);
            }
        }
        internal static string ImmunoPage_LungDisease {
            get {
                return ResourceManager.GetString("ImmunoPage_LungDisease", resourceCulture);
            }
        }
        internal static string ImmunoPage_Lupus {
            get {
                return ResourceManager.GetString("ImmunoPage_Lupus", resourceCulture);
            }
        }
        internal static string ImmunoPage_MedicalTreatments {
            get {
                return ResourceManager.GetString("ImmunoPage_MedicalTreatments", resourceCulture);
            }
        }
        internal static string ImmunoPage_MultipleSclerosis {
            get {
                return ResourceManager.GetString("ImmunoPage_MultipleSclerosis", resourceCulture);
            }
        }
        internal static string ImmunoPage_RadiationTherapy {
            get {
                return ResourceManager.GetString("ImmunoPage_RadiationTherapy", resourceCulture);
            }
        }
        internal static string ImmunoPage_RheumatoidArthritis {
            get {
                return ResourceManager.GetString("ImmunoPage_RheumatoidArthritis", resourceCulture);
            }
        }
        internal static string ImmunoPage_SevereAsthma {
            get {
                return ResourceManager.GetString("ImmunoPage_SevereAsthma", resourceCulture);
            }
        }
        internal static string ImmunoPage_SignsYouMayBeImmunocompromised {
            get {
                return ResourceManager.GetString("ImmunoPage_SignsYouMayBeImmunocompromised", resourceCulture);
            }
        }
        internal static string ImmunoPage_SolidOrganTransplant {
            get {
                return ResourceManager.GetString("ImmunoPage_SolidOrganTransplant", resourceCulture);
            }
        }
        internal static string ImmunoPage_Transplant {
            get {
                return ResourceManager.GetString("ImmunoPage_Transplant", resourceCulture);
            }
        }
        internal static string ImmunoPage_Type1Diabetes {
            get {
                return ResourceManager.GetString("ImmunoPage_Type1Diabetes", resourceCulture);
            }
        }
        internal static string ImmunoPage_WhatItMeansToBeImmunocompromised {
            get {
                return ResourceManager.GetString("ImmunoPage_WhatItMeansToBeImmunocompromised", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_AppDescription {
            get {
                return ResourceManager.GetString("InPersonWaitPage_AppDescription", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_CancelVisit {
            get {
                return ResourceManager.GetString("InPersonWaitPage_CancelVisit", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_Disclaimer {
            get {
                return ResourceManager.GetString("InPersonWaitPage_Disclaimer", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_DoNotAskStaffAboutYourAppWaitTime {
            get {
                return ResourceManager.GetString("InPersonWaitPage_DoNotAskStaffAboutYourAppWaitTime", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_DoNotAskStaffAboutYourWaitTime {
            get {
                return ResourceManager.GetString("InPersonWaitPage_DoNotAskStaffAboutYourWaitTime", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_DoNotClearTalvaVioFromYourRecentlyUsedApps {
            get {
                return ResourceManager.GetString("InPersonWaitPage_DoNotClearTalvaVioFromYourRecentlyUsedApps", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_DoNotHarassHospitalStaffAboutYourWaitTime {
            get {
                return ResourceManager.GetString("InPersonWaitPage_DoNotHarassHospitalStaffAboutYourWaitTime", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_HospitalInformation {
            get {
                return ResourceManager.GetString("InPersonWaitPage_HospitalInformation", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_IfYouClearAppFromYourRecentlyUsedApps {
            get {
                return ResourceManager.GetString("InPersonWaitPage_IfYouClearAppFromYourRecentlyUsedApps", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_PleaseWaitToBeCalled {
            get {
                return ResourceManager.GetString("InPersonWaitPage_PleaseWaitToBeCalled", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_PredictedWaitTimesAreApproximate {
            get {
                return ResourceManager.GetString("InPersonWaitPage_PredictedWaitTimesAreApproximate", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_RemainingWait {
            get {
                return ResourceManager.GetString("InPersonWaitPage_RemainingWait", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_TotalPredictedWait {
            get {
                return ResourceManager.GetString("InPersonWaitPage_TotalPredictedWait", resourceCulture);
            }
        }
        internal static string InPersonWaitPage_WaitTimesAreApproximate {
            get {
                return ResourceManager.GetString("InPersonWaitPage_WaitTimesAreApproximate", resourceCulture);
            }
        }
        internal static string Intro1Page_AgreeToAll {
            get {
                return ResourceManager.GetString("Intro1Page_AgreeToAll", resourceCulture);
            }
        }
        internal static string Intro1Page_AppIsCurrentlyInTrial {
            get {
                return ResourceManager.GetString("Intro1Page_AppIsCurrentlyInTrial", resourceCulture);
            }
        }
        internal static string Intro1Page_AppIsNotSubstituteForEmergencyCare {
            get {
                return ResourceManager.GetString("Intro1Page_AppIsNotSubstituteForEmergencyCare", resourceCulture);
            }
        }
        internal static string Intro1Page_ByAgreeingYouAreAcknowledging {
            get {
                return ResourceManager.GetString("Intro1Page_ByAgreeingYouAreAcknowledging", resourceCulture);
            }
        }
        internal static string Intro1Page_Disclaimer {
            get {
                return ResourceManager.GetString("Intro1Page_Disclaimer", resourceCulture);
            }
        }
        internal static string Intro1Page_DisclaimerDescription {
            get {
                return ResourceManager.GetString("Intro1Page_DisclaimerDescription", resourceCulture);
            }
        }
        internal static string Intro1Page_DoNotUseAppForPotentiallyLifeThreateningSymptoms {
            get {
                return ResourceManager.GetString("Intro1Page_DoNotUseAppForPotentiallyLifeThreateningSymptoms", resourceCulture);
            }
        }
        internal static string Intro1Page_DoNotUseAppIfYouAreAtHomeExperiencing {
            get {
                return ResourceManager.GetString("Intro1Page_DoNotUseAppIfYouAreAtHomeExperiencing", resourceCulture);
            }
        }
        internal static string Intro1Page_HowItWorks {
            get {
                return ResourceManager.GetString("Intro1Page_HowItWorks", resourceCulture);
            }
        }
        internal static string Intro1Page_HowItWorksDescription1 {
            get {
                return ResourceManager.GetString("Intro1Page_HowItWorksDescription1", resourceCulture);
            }
        }
        internal static string Intro1Page_HowItWorksDescription2 {
            get {
                return ResourceManager.GetString("Intro1Page_HowItWorksDescription2", resourceCulture);
            }
        }
        internal static string Intro1Page_PrivacyPolicy {
            get {
                return ResourceManager.GetString("Intro1Page_PrivacyPolicy", resourceCulture);
            }
        }
        internal static string Intro1Page_Terms {
            get {
                return ResourceManager.GetString("Intro1Page_Terms", resourceCulture);
            }
        }
        internal static string Intro1Page_Warnings {
            get {
                return ResourceManager.GetString("Intro1Page_Warnings", resourceCulture);
            }
        }
        internal static string Intro1Page_Welcome {
            get {
                return ResourceManager.GetString("Intro1Page_Welcome", resourceCulture);
            }
        }
        internal static string Intro1Page_WelcomeDescription {
            get {
                return ResourceManager.GetString("Intro1Page_WelcomeDescription", resourceCulture);
            }
        }
        internal static string Intro1Page_WhenNotToUse {
            get {
                return ResourceManager.GetString("Intro1Page_WhenNotToUse", resourceCulture);
            }
        }
        internal static string IsRegisteredPage_HaveYouAlreadyBeenRegistered {
            get {
                return ResourceManager.GetString("IsRegisteredPage_HaveYouAlreadyBeenRegistered", resourceCulture);
            }
        }
        internal static string LanguagePage_ApiBaseUrl {
            get {
                return ResourceManager.GetString("LanguagePage_ApiBaseUrl", resourceCulture);
            }
        }
        internal static string LanguagePage_OnlineSelfAssessmentAndIndividualizedWaitTimePrediction {
            get {
                return ResourceManager.GetString("LanguagePage_OnlineSelfAssessmentAndIndividualizedWaitTimePrediction", resourceCulture);
            }
        }
        internal static string LanguagePage_PleaseEnterApiBaseUrl {
            get {
                return ResourceManager.GetString("LanguagePage_PleaseEnterApiBaseUrl", resourceCulture);
            }
        }
        internal static string LifeThreatningPage_IsItLifeLimbThreatning {
            get {
                return ResourceManager.GetString("LifeThreatningPage_IsItLifeLimbThreatning", resourceCulture);
            }
        }
        internal static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        internal static string MedicationDescPage_WhatMedicationAreYouTaking {
            get {
                return ResourceManager.GetString("MedicationDescPage_WhatMedicationAreYouTaking", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_AddedMedications {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_AddedMedications", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_CustomMedication {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_CustomMedication", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_IDoNotSeeMyMedication {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_IDoNotSeeMyMedication", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_MedicationWasAdded {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_MedicationWasAdded", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_MedicationWasRemoved {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_MedicationWasRemoved", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_PleaseEnterYourMedication {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_PleaseEnterYourMedication", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_SearchForMedication {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_SearchForMedication", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_SelectMedicationsYouAreCurrentlyTaking {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_SelectMedicationsYouAreCurrentlyTaking", resourceCulture);
            }
        }
        internal static string MedicationDescPageV2_WhatMedicationAreYouTaking {
            get {
                return ResourceManager.GetString("MedicationDescPageV2_WhatMedicationAreYouTaking", resourceCulture);
            }
        }
        internal static string MedicationPage_AreYouTakingMedication {
            get {
                return ResourceManager.GetString("MedicationPage_AreYouTakingMedication", resourceCulture);
            }
        }
        internal static string Minute {
            get {
                return ResourceManager.GetString("Minute", resourceCulture);
            }
        }
        internal static string MinuteAbbreviated {
            get {
                return ResourceManager.GetString("MinuteAbbreviated", resourceCulture);
            }
        }
        internal static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        internal static string MinutesAbbreviated {
            get {
                return ResourceManager.GetString("MinutesAbbreviated", resourceCulture);
            }
        }
        internal static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }
        internal static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }
        internal static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        internal static string NoHealthCardPage_AppNotAvailable {
            get {
                return ResourceManager.GetString("NoHealthCardPage_AppNotAvailable", resourceCulture);
            }
        }
        internal static string NoHealthCardPage_Description1 {
            get {
                return ResourceManager.GetString("NoHealthCardPage_Description1", resourceCulture);
            }
        }
        internal static string NoHealthCardPage_Description2 {
            get {
                return ResourceManager.GetString("NoHealthCardPage_Description2", resourceCulture);
            }
        }
        internal static string NoHealthCardPage_Description3 {
            get {
                return ResourceManager.GetString("NoHealthCardPage_Description3", resourceCulture);
            }
        }
        internal static string NoHospitalPage_PleaseWaitToBeCalledByHospitalStaff {
            get {
                return ResourceManager.GetString("NoHospitalPage_PleaseWaitToBeCalledByHospitalStaff", resourceCulture);
            }
        }
        internal static string NoHospitalPage_YourHospitalNotAvailable {
            get {
                return ResourceManager.GetString("NoHospitalPage_YourHospitalNotAvailable", resourceCulture);
            }
        }
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        internal static string PainDescriptionPage_Acute {
            get {
                return ResourceManager.GetString("PainDescriptionPage_Acute", resourceCulture);
            }
        }
        internal static string PainDescriptionPage_Chronic {
            get {
                return ResourceManager.GetString("PainDescriptionPage_Chronic", resourceCulture);
            }
        }
        internal static string PainDescriptionPage_LastingLessThan30DaysOrNotDiagnosedByDoctor {
            get {
                return ResourceManager.GetString("PainDescriptionPage_LastingLessThan30DaysOrNotDiagnosedByDoctor", resourceCulture);
            }
        }
        internal static string PainDescriptionPage_LastingMoreThan30Days {
            get {
                return ResourceManager.GetString("PainDescriptionPage_LastingMoreThan30Days", resourceCulture);
            }
        }
        internal static string PainDescriptionPage_WhichOfTheFollowingBestDescribesYourPain {
            get {
                return ResourceManager.GetString("PainDescriptionPage_WhichOfTheFollowingBestDescribesYourPain", resourceCulture);
            }
        }
        internal static string PainLocationPage_Central {
            get {
                return ResourceManager.GetString("PainLocationPage_Central", resourceCulture);
            }
        }
        internal static string PainLocationPage_CentralWithExamples {
            get {
                return ResourceManager.GetString("PainLocationPage_CentralWithExamples", resourceCulture);
            }
        }
        internal static string PainLocationPage_NoneOfTheAboveIDoNotKnow {
            get {
                return ResourceManager.GetString("PainLocationPage_NoneOfTheAboveIDoNotKnow", resourceCulture);
            }
        }
        internal static string PainLocationPage_Peripheral {
            get {
                return ResourceManager.GetString("PainLocationPage_Peripheral", resourceCulture);
            }
        }
        internal static string PainLocationPage_PeripheralWithExamples {
            get {
                return ResourceManager.GetString("PainLocationPage_PeripheralWithExamples", resourceCulture);
            }
        }
        internal static string PainLocationPage_WhereIsYourPain {
            get {
                return ResourceManager.GetString("PainLocationPage_WhereIsYourPain", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_Address {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_Address", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_AddressError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_AddressError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_AddressPlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_AddressPlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_BirthdateNotMatch {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_BirthdateNotMatch", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_DateofBirth {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_DateofBirth", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_DOBError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_DOBError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_DOBErrorInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_DOBErrorInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_Email {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_Email", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmailError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmailError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmailErrorInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmailErrorInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmailPlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmailPlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactEmail {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactEmail", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactEmailError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactEmailError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactEmailErrorInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactEmailErrorInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactEmailPlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactEmailPlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactFirstName {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactFirstName", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactFirstNameError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactFirstNameError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactFirstNamePlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactFirstNamePlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactLastName {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactLastName", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactLastNameError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactLastNameError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactLastNamePlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactLastNamePlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactPhone {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactPhone", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactPhoneError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactPhoneError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactPhoneErrorInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactPhoneErrorInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_EmergencyContactPhonePlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_EmergencyContactPhonePlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_FamilyPhysician {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_FamilyPhysician", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_FamilyPhysicianError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_FamilyPhysicianError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_FamilyPhysicianPlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_FamilyPhysicianPlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_FirstName {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_FirstName", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_FirstNameError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_FirstNameError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_FirstNamePlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_FirstNamePlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_HealthCardCouldNotObtain {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_HealthCardCouldNotObtain", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_HealthCardDuplicate {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_HealthCardDuplicate", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_HealthCardInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_HealthCardInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_HealthCardNotMatch {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_HealthCardNotMatch", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_HealthCardNumber {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_HealthCardNumber", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_IDoNotHaveHealthCard {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_IDoNotHaveHealthCard", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_LastName {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_LastName", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_LastNameError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_LastNameError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_LastNamePlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_LastNamePlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_NameNotMatch {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_NameNotMatch", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_Optional {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_Optional", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_Phone {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_Phone", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_PhoneError {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_PhoneError", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_PhoneErrorInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_PhoneErrorInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_PhonePlaceholder {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_PhonePlaceholder", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_PostalCode {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_PostalCode", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_PostalErrorInvalid {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_PostalErrorInvalid", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_ProvideAFewDetailsToRegister {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_ProvideAFewDetailsToRegister", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_Province {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_Province", resourceCulture);
            }
        }
        internal static string PersonalRegistrationPage_ValidationServiceTurnedOff {
            get {
                return ResourceManager.GetString("PersonalRegistrationPage_ValidationServiceTurnedOff", resourceCulture);
            }
        }
        internal static string PostSubmitPage_CalculatingPredictedWaitTime {
            get {
                return ResourceManager.GetString("PostSubmitPage_CalculatingPredictedWaitTime", resourceCulture);
            }
        }
        internal static string PostSubmitPage_CompilingYourPersonalInformation {
            get {
                return ResourceManager.GetString("PostSubmitPage_CompilingYourPersonalInformation", resourceCulture);
            }
        }
        internal static string PostSubmitPage_ConnectingToTheHospitalEmergencyRoom {
            get {
                return ResourceManager.GetString("PostSubmitPage_ConnectingToTheHospitalEmergencyRoom", resourceCulture);
            }
        }
        internal static string PostSubmitPage_Finalizing {
            get {
                return ResourceManager.GetString("PostSubmitPage_Finalizing", resourceCulture);
            }
        }
        internal static string PostSubmitPage_SecuringYourData {
            get {
                return ResourceManager.GetString("PostSubmitPage_SecuringYourData", resourceCulture);
            }
        }
        internal static string PostSubmitPage_ThisMayTakeSomeTime {
            get {
                return ResourceManager.GetString("PostSubmitPage_ThisMayTakeSomeTime", resourceCulture);
            }
        }
        internal static string PostSubmitPage_YouCanCloseApp {
            get {
                return ResourceManager.GetString("PostSubmitPage_YouCanCloseApp", resourceCulture);
            }
        }
        internal static string PregnancyPage_AreYouPregnant {
            get {
                return ResourceManager.GetString("PregnancyPage_AreYouPregnant", resourceCulture);
            }
        }
        internal static string PreTriagCovidPage_AreYouGoingToErBecauseCovid {
            get {
                return ResourceManager.GetString("PreTriagCovidPage_AreYouGoingToErBecauseCovid", resourceCulture);
            }
        }
        internal static string PreTriagPainsPage_AbdominalPain {
            get {
                return ResourceManager.GetString("PreTriagPainsPage_AbdominalPain", resourceCulture);
            }
        }
        internal static string PreTriagPainsPage_AreYouExperiencingFollowing {
            get {
                return ResourceManager.GetString("PreTriagPainsPage_AreYouExperiencingFollowing", resourceCulture);
            }
        }
        internal static string PreTriagPainsPage_BreathingProblems {
            get {
                return ResourceManager.GetString("PreTriagPainsPage_BreathingProblems", resourceCulture);
            }
        }
        internal static string PreTriagPainsPage_ChestPain {
            get {
                return ResourceManager.GetString("PreTriagPainsPage_ChestPain", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_AreYouExperiencingFollowing {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_AreYouExperiencingFollowing", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_ChestPain {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_ChestPain", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_Choking {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_Choking", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_HeartPalpitations {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_HeartPalpitations", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_InabilityWalk {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_InabilityWalk", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_InLabourRupturedMembranes {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_InLabourRupturedMembranes", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_NeckStiffness {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_NeckStiffness", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_ShortnessBreathDizziness {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_ShortnessBreathDizziness", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_SuddenWeaknessNumbness {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_SuddenWeaknessNumbness", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_TroubleSeeingSpeeking {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_TroubleSeeingSpeeking", resourceCulture);
            }
        }
        internal static string PreTriagSymptomsPage_Unconsciousness {
            get {
                return ResourceManager.GetString("PreTriagSymptomsPage_Unconsciousness", resourceCulture);
            }
        }
        internal static string PrivacyConsiderations {
            get {
                return ResourceManager.GetString("PrivacyConsiderations", resourceCulture);
            }
        }
        internal static string PrivacyConsiderationsPage_Description1 {
            get {
                return ResourceManager.GetString("PrivacyConsiderationsPage_Description1", resourceCulture);
            }
        }
        internal static string PrivacyConsiderationsPage_Description2 {
            get {
                return ResourceManager.GetString("PrivacyConsiderationsPage_Description2", resourceCulture);
            }
        }
        internal static string PrivacyConsiderationsPage_Description3 {
            get {
                return ResourceManager.GetString("PrivacyConsiderationsPage_Description3", resourceCulture);
            }
        }
        internal static string PrivacyConsiderationsPage_Disclaimer {
            get {
                return ResourceManager.GetString("PrivacyConsiderationsPage_Disclaimer", resourceCulture);
            }
        }
        internal static string PrivacyConsiderationsPage_DisclaimerDescription {
            get {
                return ResourceManager.GetString("PrivacyConsiderationsPage_DisclaimerDescription", resourceCulture);
            }
        }
        internal static string PrivacyConsiderationsPage_PrivacyOverview {
            get {
                return ResourceManager.GetString("PrivacyConsiderationsPage_PrivacyOverview", resourceCulture);
            }
        }
        internal static string ProgressBarView_AdditionalInformation {
            get {
                return ResourceManager.GetString("ProgressBarView_AdditionalInformation", resourceCulture);
            }
        }
        internal static string ProgressBarView_Allergies {
            get {
                return ResourceManager.GetString("ProgressBarView_Allergies", resourceCulture);
            }
        }
        internal static string ProgressBarView_Complaint {
            get {
                return ResourceManager.GetString("ProgressBarView_Complaint", resourceCulture);
            }
        }
        internal static string ProgressBarView_Consent {
            get {
                return ResourceManager.GetString("ProgressBarView_Consent", resourceCulture);
            }
        }
        internal static string ProgressBarView_HospitalSelection {
            get {
                return ResourceManager.GetString("ProgressBarView_HospitalSelection", resourceCulture);
            }
        }
        internal static string ProgressBarView_MedicalHistory {
            get {
                return ResourceManager.GetString("ProgressBarView_MedicalHistory", resourceCulture);
            }
        }
        internal static string ProgressBarView_Medications {
            get {
                return ResourceManager.GetString("ProgressBarView_Medications", resourceCulture);
            }
        }
        internal static string ProgressBarView_Registration {
            get {
                return ResourceManager.GetString("ProgressBarView_Registration", resourceCulture);
            }
        }
        internal static string ProgressBarView_Screening {
            get {
                return ResourceManager.GetString("ProgressBarView_Screening", resourceCulture);
            }
        }
        internal static string RadioView_PleaseRateBelow {
            get {
                return ResourceManager.GetString("RadioView_PleaseRateBelow", resourceCulture);
            }
        }
        internal static string ReadUnderstandAgree {
            get {
                return ResourceManager.GetString("ReadUnderstandAgree", resourceCulture);
            }
        }
        internal static string Record {
            get {
                return ResourceManager.GetString("Record", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_Disclaimer {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_Disclaimer", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_HospitalInformation {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_HospitalInformation", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_RemainingWait {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_RemainingWait", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_TotalPredictedWait {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_TotalPredictedWait", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_UpdateReasonForVisit {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_UpdateReasonForVisit", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_WaitingTimesAreApproximate {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_WaitingTimesAreApproximate", resourceCulture);
            }
        }
        internal static string RegisteredWaitPage_YourPredictedWaitTime {
            get {
                return ResourceManager.GetString("RegisteredWaitPage_YourPredictedWaitTime", resourceCulture);
            }
        }
        internal static string RegisterOnlinePage_WouldYouLikeToRegisterOnline {
            get {
                return ResourceManager.GetString("RegisterOnlinePage_WouldYouLikeToRegisterOnline", resourceCulture);
            }
        }
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        internal static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        internal static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        internal static string SeverityPage_Level {
            get {
                return ResourceManager.GetString("SeverityPage_Level", resourceCulture);
            }
        }
        internal static string SeverityView_HowMuchPainAreYouExperiencing {
            get {
                return ResourceManager.GetString("SeverityView_HowMuchPainAreYouExperiencing", resourceCulture);
            }
        }
        internal static string SeverityView_Mild {
            get {
                return ResourceManager.GetString("SeverityView_Mild", resourceCulture);
            }
        }
        internal static string SeverityView_MildDescription {
            get {
                return ResourceManager.GetString("SeverityView_MildDescription", resourceCulture);
            }
        }
        internal static string SeverityView_Moderate {
            get {
                return ResourceManager.GetString("SeverityView_Moderate", resourceCulture);
            }
        }
        internal static string SeverityView_ModerateDescription {
            get {
                return ResourceManager.GetString("SeverityView_ModerateDescription", resourceCulture);
            }
        }
        internal static string SeverityView_Unbearable {
            get {
                return ResourceManager.GetString("SeverityView_Unbearable", resourceCulture);
            }
        }
        internal static string SeverityView_UnbearableDescription {
            get {
                return ResourceManager.GetString("SeverityView_UnbearableDescription", resourceCulture);
            }
        }
        internal static string Skip {
            get {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }
        internal static string SomethingWentWrongTryAgainPlease {
            get {
                return ResourceManager.GetString("SomethingWentWrongTryAgainPlease", resourceCulture);
            }
        }
        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        internal static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        internal static string SummaryPage_Address {
            get {
                return ResourceManager.GetString("SummaryPage_Address", resourceCulture);
            }
        }
        internal static string SummaryPage_Allergies {
            get {
                return ResourceManager.GetString("SummaryPage_Allergies", resourceCulture);
            }
        }
        internal static string SummaryPage_BleedingDisorder {
            get {
                return ResourceManager.GetString("SummaryPage_BleedingDisorder", resourceCulture);
            }
        }
        internal static string SummaryPage_BleedingSeverity {
            get {
                return ResourceManager.GetString("SummaryPage_BleedingSeverity", resourceCulture);
            }
        }
        internal static string SummaryPage_ChemicalExposure {
            get {
                return ResourceManager.GetString("SummaryPage_ChemicalExposure", resourceCulture);
            }
        }
        internal static string SummaryPage_CirculatoryStatus {
            get {
                return ResourceManager.GetString("SummaryPage_CirculatoryStatus", resourceCulture);
            }
        }
        internal static string SummaryPage_Complaint {
            get {
                return ResourceManager.GetString("SummaryPage_Complaint", resourceCulture);
            }
        }
        internal static string SummaryPage_Contact {
            get {
                return ResourceManager.GetString("SummaryPage_Contact", resourceCulture);
            }
        }
        internal static string SummaryPage_CurrentLocation {
            get {
                return ResourceManager.GetString("SummaryPage_CurrentLocation", resourceCulture);
            }
        }
        internal static string SummaryPage_Disablilities {
            get {
                return ResourceManager.GetString("SummaryPage_Disablilities", resourceCulture);
            }
        }
        internal static string SummaryPage_ER {
            get {
                return ResourceManager.GetString("SummaryPage_ER", resourceCulture);
            }
        }
        internal static string SummaryPage_Fever {
            get {
                return ResourceManager.GetString("SummaryPage_Fever", resourceCulture);
            }
        }
        internal static string SummaryPage_HealthCard {
            get {
                return ResourceManager.GetString("SummaryPage_HealthCard", resourceCulture);
            }
        }
        internal static string SummaryPage_HeartDesease {
            get {
                return ResourceManager.GetString("SummaryPage_HeartDesease", resourceCulture);
            }
        }
        internal static string SummaryPage_Immunocompromised {
            get {
                return ResourceManager.GetString("SummaryPage_Immunocompromised", resourceCulture);
            }
        }
        internal static string SummaryPage_LifeThreatning {
            get {
                return ResourceManager.GetString("SummaryPage_LifeThreatning", resourceCulture);
            }
        }
        internal static string SummaryPage_MedicalHistory {
            get {
                return ResourceManager.GetString("SummaryPage_MedicalHistory", resourceCulture);
            }
        }
        internal static string SummaryPage_Medications {
            get {
                return ResourceManager.GetString("SummaryPage_Medications", resourceCulture);
            }
        }
        internal static string SummaryPage_PainDetails {
            get {
                return ResourceManager.GetString("SummaryPage_PainDetails", resourceCulture);
            }
        }
        internal static string SummaryPage_Patient {
            get {
                return ResourceManager.GetString("SummaryPage_Patient", resourceCulture);
            }
        }
        internal static string SummaryPage_PatientInfo {
            get {
                return ResourceManager.GetString("SummaryPage_PatientInfo", resourceCulture);
            }
        }
        internal static string SummaryPage_Pregnant {
            get {
                return ResourceManager.GetString("SummaryPage_Pregnant", resourceCulture);
            }
        }
        internal static string SummaryPage_ReasonForVisit {
            get {
                return ResourceManager.GetString("SummaryPage_ReasonForVisit", resourceCulture);
            }
        }
        internal static string SummaryPage_Summary {
            get {
                return ResourceManager.GetString("SummaryPage_Summary", resourceCulture);
            }
        }
        internal static string SummaryPage_Surgery {
            get {
                return ResourceManager.GetString("SummaryPage_Surgery", resourceCulture);
            }
        }
        internal static string SummaryPage_SurgeryDate {
            get {
                return ResourceManager.GetString("SummaryPage_SurgeryDate", resourceCulture);
            }
        }
        internal static string SummaryPage_SurgeryReason {
            get {
                return ResourceManager.GetString("SummaryPage_SurgeryReason", resourceCulture);
            }
        }
        internal static string SurgeryDescPage_AproximatelyWhen {
            get {
                return ResourceManager.GetString("SurgeryDescPage_AproximatelyWhen", resourceCulture);
            }
        }
        internal static string SurgeryDescPage_WhatProcedure {
            get {
                return ResourceManager.GetString("SurgeryDescPage_WhatProcedure", resourceCulture);
            }
        }
        internal static string SurgeryPage_HaveYouHadAnySurgicalProceduresInLastMonth {
            get {
                return ResourceManager.GetString("SurgeryPage_HaveYouHadAnySurgicalProceduresInLastMonth", resourceCulture);
            }
        }
        internal static string SymptomsPage_AnswerFollowingScreeningQuestions {
            get {
                return ResourceManager.GetString("SymptomsPage_AnswerFollowingScreeningQuestions", resourceCulture);
            }
        }
        internal static string SymptomsPage_Countries {
            get {
                return ResourceManager.GetString("SymptomsPage_Countries", resourceCulture);
            }
        }
        internal static string SymptomsPage_CovidScreening {
            get {
                return ResourceManager.GetString("SymptomsPage_CovidScreening", resourceCulture);
            }
        }
        internal static string SymptomsPage_NoToAll {
            get {
                return ResourceManager.GetString("SymptomsPage_NoToAll", resourceCulture);
            }
        }
        internal static string SymptomsPage_Precautions {
            get {
                return ResourceManager.GetString("SymptomsPage_Precautions", resourceCulture);
            }
        }
        internal static string SymptomsPage_SelectCountry {
            get {
                return ResourceManager.GetString("SymptomsPage_SelectCountry", resourceCulture);
            }
        }
        internal static string SymptomsPage_Symptoms {
            get {
                return ResourceManager.GetString("SymptomsPage_Symptoms", resourceCulture);
            }
        }
        internal static string SymptomsPage_TravelRisk {
            get {
                return ResourceManager.GetString("SymptomsPage_TravelRisk", resourceCulture);
            }
        }
        internal static string TemperaturePage_AreYouSureThisIsRightFever {
            get {
                return ResourceManager.GetString("TemperaturePage_AreYouSureThisIsRightFever", resourceCulture);
            }
        }
        internal static string TemperaturePage_Extreme {
            get {
                return ResourceManager.GetString("TemperaturePage_Extreme", resourceCulture);
            }
        }
        internal static string TemperaturePage_Fever {
            get {
                return ResourceManager.GetString("TemperaturePage_Fever", resourceCulture);
            }
        }
        internal static string TemperaturePage_NoFever {
            get {
                return ResourceManager.GetString("TemperaturePage_NoFever", resourceCulture);
            }
        }
        internal static string TemperaturePage_PleaseInputValidValue {
            get {
                return ResourceManager.GetString("TemperaturePage_PleaseInputValidValue", resourceCulture);
            }
        }
        internal static string TemperaturePage_WhatIsYourTemperature {
            get {
                return ResourceManager.GetString("TemperaturePage_WhatIsYourTemperature", resourceCulture);
            }
        }
        internal static string TextboxView_AnswerPlaceholder {
            get {
                return ResourceManager.GetString("TextboxView_AnswerPlaceholder", resourceCulture);
            }
        }
        internal static string TriageWaitPage_ApproximatelyTimeAfterTriage {
            get {
                return ResourceManager.GetString("TriageWaitPage_ApproximatelyTimeAfterTriage", resourceCulture);
            }
        }
        internal static string TriageWaitPage_CancelVisit {
            get {
                return ResourceManager.GetString("TriageWaitPage_CancelVisit", resourceCulture);
            }
        }
        internal static string TriageWaitPage_CompletedAt {
            get {
                return ResourceManager.GetString("TriageWaitPage_CompletedAt", resourceCulture);
            }
        }
        internal static string TriageWaitPage_DoctorCalledMeNow {
            get {
                return ResourceManager.GetString("TriageWaitPage_DoctorCalledMeNow", resourceCulture);
            }
        }
        internal static string TriageWaitPage_HereIsWhatIsNext {
            get {
                return ResourceManager.GetString("TriageWaitPage_HereIsWhatIsNext", resourceCulture);
            }
        }
        internal static string TriageWaitPage_IHaveAlreadyBeenTriaged {
            get {
                return ResourceManager.GetString("TriageWaitPage_IHaveAlreadyBeenTriaged", resourceCulture);
            }
        }
        internal static string TriageWaitPage_InformationSubmitted {
            get {
                return ResourceManager.GetString("TriageWaitPage_InformationSubmitted", resourceCulture);
            }
        }
        internal static string TriageWaitPage_PleaseTellStaffIfYouFeelWorse {
            get {
                return ResourceManager.GetString("TriageWaitPage_PleaseTellStaffIfYouFeelWorse", resourceCulture);
            }
        }
        internal static string TriageWaitPage_PleaseTellYourNurseYouUsedApp {
            get {
                return ResourceManager.GetString("TriageWaitPage_PleaseTellYourNurseYouUsedApp", resourceCulture);
            }
        }
        internal static string TriageWaitPage_RemainInWaitingRoom {
            get {
                return ResourceManager.GetString("TriageWaitPage_RemainInWaitingRoom", resourceCulture);
            }
        }
        internal static string TriageWaitPage_SeeADoctor {
            get {
                return ResourceManager.GetString("TriageWaitPage_SeeADoctor", resourceCulture);
            }
        }
        internal static string TriageWaitPage_SeeNurseToBeTriaged {
            get {
                return ResourceManager.GetString("TriageWaitPage_SeeNurseToBeTriaged", resourceCulture);
            }
        }
        internal static string TriageWaitPage_SubmitYourInformation {
            get {
                return ResourceManager.GetString("TriageWaitPage_SubmitYourInformation", resourceCulture);
            }
        }
        internal static string TriageWaitPage_TriageCompleted {
            get {
                return ResourceManager.GetString("TriageWaitPage_TriageCompleted", resourceCulture);
            }
        }
        internal static string TriageWaitPage_UpNext {
            get {
                return ResourceManager.GetString("TriageWaitPage_UpNext", resourceCulture);
            }
        }
        internal static string TriageWaitPage_UpNextInApproximatelyTimeFromNow {
            get {
                return ResourceManager.GetString("TriageWaitPage_UpNextInApproximatelyTimeFromNow", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_Description1 {
            get {
                return ResourceManager.GetString("TriagInPersonPage_Description1", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_Description2 {
            get {
                return ResourceManager.GetString("TriagInPersonPage_Description2", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_Register {
            get {
                return ResourceManager.GetString("TriagInPersonPage_Register", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_Registration {
            get {
                return ResourceManager.GetString("TriagInPersonPage_Registration", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_RegistrationDescription {
            get {
                return ResourceManager.GetString("TriagInPersonPage_RegistrationDescription", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_TriageInPerson {
            get {
                return ResourceManager.GetString("TriagInPersonPage_TriageInPerson", resourceCulture);
            }
        }
        internal static string TriagInPersonPage_YouHaveSelectedComplaintThatMustBeTriagedInPerson {
            get {
                return ResourceManager.GetString("TriagInPersonPage_YouHaveSelectedComplaintThatMustBeTriagedInPerson", resourceCulture);
            }
        }
        internal static string UnderAgePage_AppNotAvailable {
            get {
                return ResourceManager.GetString("UnderAgePage_AppNotAvailable", resourceCulture);
            }
        }
        internal static string UnderAgePage_Description1 {
            get {
                return ResourceManager.GetString("UnderAgePage_Description1", resourceCulture);
            }
        }
        internal static string UnderAgePage_Description2 {
            get {
                return ResourceManager.GetString("UnderAgePage_Description2", resourceCulture);
            }
        }
        internal static string UnderAgePage_Description3 {
            get {
                return ResourceManager.GetString("UnderAgePage_Description3", resourceCulture);
            }
        }
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        internal static string VaccinationStatusPage_WhatIsYourCovidVaccinationStatus {
            get {
                return ResourceManager.GetString("VaccinationStatusPage_WhatIsYourCovidVaccinationStatus", resourceCulture);
            }
        }
        internal static string VaccinationStatusPage_YourAnswerWillNotAffectYourAbilityToAccessCareOrTheQualityOfCareYouReceive {
            get {
                return ResourceManager.GetString("VaccinationStatusPage_YourAnswerWillNotAffectYourAbilityToAccessCareOrTheQualityOfCareYouReceive", resourceCulture);
            }
        }
        internal static string WaitPage_AppDescription {
            get {
                return ResourceManager.GetString("WaitPage_AppDescription", resourceCulture);
            }
        }
        internal static string WaitPage_CancelVisit {
            get {
                return ResourceManager.GetString("WaitPage_CancelVisit", resourceCulture);
            }
        }
        internal static string WaitPage_Disclaimer {
            get {
                return ResourceManager.GetString("WaitPage_Disclaimer", resourceCulture);
            }
        }
        internal static string WaitPage_DoctorCalledMeNow {
            get {
                return ResourceManager.GetString("WaitPage_DoctorCalledMeNow", resourceCulture);
            }
        }
        internal static string WaitPage_DoNotAskStaffAboutYourWaitTimeFromApp {
            get {
                return ResourceManager.GetString("WaitPage_DoNotAskStaffAboutYourWaitTimeFromApp", resourceCulture);
            }
        }
        internal static string WaitPage_DoNotClearTalvaVioFromYourRecentlyUsedApps {
            get {
                return ResourceManager.GetString("WaitPage_DoNotClearTalvaVioFromYourRecentlyUsedApps", resourceCulture);
            }
        }
        internal static string WaitPage_IfYouClearAppFromYourRecentlyUsedApps {
            get {
                return ResourceManager.GetString("WaitPage_IfYouClearAppFromYourRecentlyUsedApps", resourceCulture);
            }
        }
        internal static string WaitPage_NotificationMessage {
            get {
                return ResourceManager.GetString("WaitPage_NotificationMessage", resourceCulture);
            }
        }
        internal static string WaitPage_NotificationTitle {
            get {
                return ResourceManager.GetString("WaitPage_NotificationTitle", resourceCulture);
            }
        }
        internal static string WaitPage_PleaseWaitToBeCalled {
            get {
                return ResourceManager.GetString("WaitPage_PleaseWaitToBeCalled", resourceCulture);
            }
        }
        internal static string WaitPage_PredictedWaitTimesAreApproximate {
            get {
                return ResourceManager.GetString("WaitPage_PredictedWaitTimesAreApproximate", resourceCulture);
            }
        }
        internal static string WaitPage_RemainingWait {
            get {
                return ResourceManager.GetString("WaitPage_RemainingWait", resourceCulture);
            }
        }
        internal static string WaitPage_TotalPredictedWait {
            get {
                return ResourceManager.GetString("WaitPage_TotalPredictedWait", resourceCulture);
            }
        }
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        internal static string WarningPage_InformNurseOrStaffMemberOfYourConditionImmediately {
            get {
                return ResourceManager.GetString("WarningPage_InformNurseOrStaffMemberOfYourConditionImmediately", resourceCulture);
            }
        }
        internal static string GARDERAPage_TriageComplete {
            get {
                return ResourceManager.GetString("GARDERAPage_TriageComplete", resourceCulture);
            }
        }
        internal static string GARDERAPage_WouldYouLikeToRegisterUsingThirdParty {
            get {
                return ResourceManager.GetString("GARDERAPage_WouldYouLikeToRegisterUsingThirdParty", resourceCulture);
            }
        }
        internal static string Years {
            get {
                return ResourceManager.GetString("Years", resourceCulture);
            }
        }
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        internal static string YouAreNotConnectedToInternet {
            get {
                return ResourceManager.GetString("YouAreNotConnectedToInternet", resourceCulture);
            }
        }
        internal static string YouDeviceDoesntSupportOpeningPhoneDial {
            get {
                return ResourceManager.GetString("YouDeviceDoesntSupportOpeningPhoneDial", resourceCulture);
            }
        }
    }
}
