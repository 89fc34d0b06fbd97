/*
 * Names the video files as static string fields in three groups: intro topics, Medicare explainer
 * topics, and a screen-saver loop. Callers read a field to get a file name. The fields are neither
 * const nor readonly, so they can be reassigned at runtime.
 */
namespace calrorix.Models
{
    public static class IntroVideos
    {
        /// <summary>
        /// Each value is a bare file name with an .mp4 extension and no folder path.
        /// </summary>
        public static string New = "NewToMedicare.mp4";
        public static string MedicareAdvantage = "MedicareAdvantage.mp4";
        public static string MedicareSupplement = "MedicareSupplement.mp4";
        public static string OriginalMedicare = "OriginalMedicare.mp4";
    }
    public static class AboutMedicareVideos
    {
        /// <summary>
        /// Explainer videos covering coverage, enrollment, plan changes, plan types and costs.
        /// </summary>
        public static string PrescriptionCoverage = "PrescriptionCoverage.mp4";
        public static string DentalVision = "DentalVision.mp4";
        public static string EnrollMedigap = "EnrollMedigap.mp4";
        public static string EnrollMedicareAdvantage = "EnrollMedicareAdvantage.mp4";
        public static string ChangingPlans = "ChangingPlans.mp4";
        public static string TypesOfMedicareAdvantage = "TypesOfMedicareAdvantage.mp4";
        public static string CostsOfMedicareAdvantage = "CostsOfMedicareAdvantage.mp4";
        public static string MedigapAndMedicareAdvantage = "MedigapAndMedicareAdvantage.mp4";
    }
    public static class OtherVideos
    {
        /// <summary>
        /// The screen-saver loop file name.
        /// </summary>
        public static string ScreenSaver = "Looper_43ratioOPT.mp4";
    }
}
