using Newtonsoft.Json;
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using Xunit;

namespace VELRILIO.ObleBex.App.Tests
{
    // The rules and error paths that the jobs rest on.
    public class RuleTests : StubTest
    {
        public RuleTests(StubFixture stub) : base(stub) { }

        /// <summary>
        /// Signs in as the participant against the stub. The returned token is what the first test
        /// later expires.
        /// </summary>
        static Task<AuthToken> SignIn() =>
            new RestService().Login(new LoginDataModel { username = Peserta, password = PesertaPassword, grant_type = "password" });

        [Fact]
        public async Task SavedSignInIsFetchedWithALiveTokenAndDroppedWhenOld()
        {
            var service = new LoginService();
            var token = await SignIn();

            Assert.Equal("Ahmad Zaki bin Hassan", (await service.GetModel(false)).Name);

            // A model dated past one day is refetched while the token is live. The refreshed
            // ModelDate shows the fetch happened.
            Settings.ModelDate = DateTime.UtcNow.AddDays(-5);
            Assert.Equal("Ahmad Zaki bin Hassan", (await service.GetModel(false))?.Name);
            Assert.True(DateTime.UtcNow - Settings.ModelDate < TimeSpan.FromDays(1));

            // With an expired token saved, neither a cached nor a forced read yields a model.
            token.Expires = DateTime.UtcNow.AddMinutes(-1);
            Settings.AuthToken = JsonConvert.SerializeObject(token);
            Settings.ModelDate = DateTime.UtcNow.AddDays(-5);
            Assert.Null(await service.GetModel(false));
            Assert.Null(await service.GetModel(true));
        }

        [Fact]
        public async Task CallsWithoutASignInAreRefused()
        {
            // No sign-in here: the base constructor cleared settings, so every service runs
            // without a token.
            var ev = new EventModel { Id = 1 };

            Assert.Null(await new ProgramService().GetProgram(ev));
            Assert.Empty(await new NotificationService().GetMakluman(null, "Android", 1));
            Assert.Null(await new AttachmentService().GetAttachment(501));
            Assert.Equal("Unauthorized", await new AttachmentService().GetDownloadUrl(501));
        }

        [Fact]
        public async Task EventListStaysWhenNothingComesBack()
        {
            // A fresh saved list is expected to survive a forced load that returns nothing, with
            // App.Model left unset.
            Settings.Model = new LoginModel { Events = new List<EventModel> { new EventModel { Id = 9 } } };
            Settings.ModelDate = DateTime.UtcNow;
            var viewModel = new EventViewModel();

            await viewModel.LoadEvents(true);

            Assert.Equal(new[] { 9 }, viewModel.Items.Select(e => e.Id));
            Assert.Null(App.Model);
        }

        [Fact]
        public async Task AttendanceCodesThatNameNoEvent()
        {
            await SignIn();
            var service = new AttendanceService();

            // The eid is percent-decoded. An eid that names no event, or no eid at all, gives 0.
            Assert.Equal("a+b/c=", service.GetEventIdFromUrl("https://events.example/Kehadiran?eid=a%2Bb%2Fc%3D&k=2"));
            Assert.Equal(0, await service.GetEventId("https://events.example/Kehadiran?eid=bukan-sifer&k=1"));
            Assert.Equal(0, await service.GetEventId("https://events.example/Kehadiran?k=1"));
            // An unknown code reports Error with a message, not only a false Result.
            var unknown = await service.SaveAttendance("QDL-TIADA", "U1001");
            Assert.True(unknown.Error);
            Assert.False(unknown.Result);
            Assert.False(string.IsNullOrEmpty(unknown.ErrorMessage));
        }
    }
}
