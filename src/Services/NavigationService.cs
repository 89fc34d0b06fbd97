/*
 * Moves the user between screens by pushing new page instances onto the navigation stack of the
 * App's MainPage, or popup pages onto the Rg.Plugins.Popup stack. Before PlanIntroPage or
 * AboutMedicareMorePage is pushed, earlier instances of those two page types below the visible
 * page are removed. As a result the stack does not keep piling up copies of them. NavigateToPlans
 * shows a popup and then pushes PlansPage beneath it. PopOne and PopAll act only when a popup is
 * open.
 */
using System;
using calrorix.Components;
using calrorix.Models;
using calrorix.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace calrorix.Services
{
    public static class NavigationService
    {
        public static async System.Threading.Tasks.Task NavigateToLearnMoreAboutMedicarePage() {
            await Application.Current.MainPage.Navigation.PushAsync(new LearnMoreAboutMedicarePage());
        }
        public static async System.Threading.Tasks.Task NavigateToAboutMedicarePage() {
            await Application.Current.MainPage.Navigation.PushAsync(new AboutMedicarePage());
        }
        public static async System.Threading.Tasks.Task Done() {
            // Returns to the root page, discarding every page pushed since.
            await Application.Current.MainPage.Navigation.PopToRootAsync();
        }
        public static async System.Threading.Tasks.Task NavigateToWelcome() {
            await Application.Current.MainPage.Navigation.PushAsync(new WelcomePage());
        }   
        public static async System.Threading.Tasks.Task NavigateToPlanIntro(string plan) {
            ClearPagesToFixStuckVideoOnAndroid();
            await Application.Current.MainPage.Navigation.PushAsync(new PlanIntroPage(plan));
        }

        private static void ClearPagesToFixStuckVideoOnAndroid()
        {
             var pages = Application.Current.MainPage.Navigation.NavigationStack;
             
            // The loop stops before the last index, so the page currently shown is never removed,
            // even when it is one of these types.
            for (int i = 0; i < pages.Count-1; i++) {
                Page page = pages[i];
                if (page is PlanIntroPage || page is AboutMedicareMorePage) {
                    Application.Current.MainPage.Navigation.RemovePage(page);
                }
            }
        }

        public static async System.Threading.Tasks.Task NavigateToAboutMedicareMore(string plan) {

            ClearPagesToFixStuckVideoOnAndroid();
            await Application.Current.MainPage.Navigation.PushAsync(new AboutMedicareMorePage(plan));
        }   
        public static async System.Threading.Tasks.Task NavigateToFindPlans() {
            await Application.Current.MainPage.Navigation.PushAsync(new FindPlansPage());
        }
        public static async System.Threading.Tasks.Task NavigateToPlans(string name, string zipcode) {
            // The popup is pushed without animation before the page. It therefore stays on top of
            // PlansPage until it is dismissed.
            await PopupNavigation.Instance.PushAsync(new PlanPopup(name), false);
            await Application.Current.MainPage.Navigation.PushAsync(new PlansPage(zipcode));
        }
        public static async System.Threading.Tasks.Task ShowLocationFailure() {
            await PopupNavigation.Instance.PushAsync(new LocationPopup(), false);
        }   
        public static async System.Threading.Tasks.Task NavigateToFinalPage() {
            await Application.Current.MainPage.Navigation.PushAsync(new FinalPage());
        }   
        public static async System.Threading.Tasks.Task NavigateToScheduleCall() {
            await Application.Current.MainPage.Navigation.PushAsync(new ScheduleCallPage());
        }
        public static async System.Threading.Tasks.Task NavigateToContactPage() {
            await Application.Current.MainPage.Navigation.PushAsync(new ContactPage());
        }
        /// <summary>
        /// PopOne and PopAll are async void, so callers cannot await the closing animation. Both do
        /// nothing when no popup is open.
        /// </summary>
        public static async void PopOne() {
            if (PopupNavigation.Instance.PopupStack.Count > 0) 
                await PopupNavigation.Instance.PopAsync(true);
        }
        public static async void PopAll() {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
