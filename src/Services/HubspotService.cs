/*
 * Builds lead submissions from the App's current User and ScheduledTime and hands them to
 * HubspotRepository as JSON. Each Send method starts from GetBaseRequestBody, which fills fixed
 * campaign fields and the formatted schedule. It then copies its own subset of user fields and
 * sets one flag to "1" to mark the action. The methods are async void, so callers cannot await
 * them or catch errors raised while sending.
 */
using System;
using calrorix.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace calrorix.Services
{
    public class HubspotService
    {
        private HubspotRepository repository;

        public HubspotService(HubspotRepository repository)
        {
            this.repository = repository;

        }
        /// <summary>
        /// Only this action sends ZipCode.
        /// </summary>
        public async void SendSearchForPlans() {
            HubspotRequest body = GetBaseRequestBody();
            User user = ((App)Application.Current).User;
            body.FirstName = user.FirstName;
            body.Email = user.Email;
            body.Phone = user.Phone;
            body.ZipCode = user.ZipCode;
            body.BirthYear = user.BirthYear;
            body.SearchForPlans = "1";
            string payload = JsonConvert.SerializeObject(body);
            await repository.Send(payload);
        }   

        /// <summary>
        /// Sends contact fields only; zip code and birth year are omitted.
        /// </summary>
        public async void SendSpeakWithExpert() {
            HubspotRequest body = GetBaseRequestBody();
            User user = ((App)Application.Current).User;
            body.FirstName = user.FirstName;
            body.Email = user.Email;
            body.Phone = user.Phone;
            body.SpeakWithExpert = "1";
            string payload = JsonConvert.SerializeObject(body);
            await repository.Send(payload);
        }
        
        /// <summary>
        /// Adds the chosen plan's name to the lead.
        /// </summary>
        public async void SendRequestInfo(string planName) {
            HubspotRequest body = GetBaseRequestBody();
            User user = ((App)Application.Current).User;
            body.FirstName = user.FirstName;
            body.Email = user.Email;
            body.Phone = user.Phone;
            body.BirthYear = user.BirthYear;
            body.RequestInfo = "1";
            body.PlanName = planName;
            body.Product = "MA";
            string payload = JsonConvert.SerializeObject(body);
            await repository.Send(payload);
        }

        /// <summary>
        /// ScheduledTime must be set before a send, or the form gets the DateTime default.
        /// </summary>
        private HubspotRequest GetBaseRequestBody()
        {
            Configuration configuration = ((App)Application.Current).Configuration;
            DateTime scheduled = ((App)Application.Current).ScheduledTime;
            string scheduledDate = scheduled.ToString("MM/dd/yyyy");
            // The time is formatted as stored, with no time-zone conversion; 15:15 becomes "3:15
            // PM, EST".
            string scheduledTime = scheduled.ToString("h:mm tt") + ", EST";
            return new HubspotRequest()
            {
                five9ListName = configuration.FiveNineListName,
                Channel = "MA",
                Vendor = "ENS",
                Brand = "MSK",
                Carrier = "GNS",
                ScheduledDate = scheduledDate,
                ScheduledTime = scheduledTime,
                Product = "MA"
            };
        }
    }
}
