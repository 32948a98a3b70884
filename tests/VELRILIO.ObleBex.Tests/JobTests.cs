/*
 * Runs one fact per user task against the stub events API, calling the app's services the way the
 * pages do. StubTest's constructor clears preferences and App.Model and points Settings.UrlBase at
 * the stub, so each test starts signed out. The local Login helper stores a successful model in
 * App.Model, as the pages do, and later service calls in the same test build on that sign-in. The
 * stub is shared for the whole run, so its attendance records and redeemed ADFS codes carry over
 * between tests.
 */
using System.Text;
using System.Web;
using Newtonsoft.Json;
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using Xunit;

namespace VELRILIO.ObleBex.App.Tests
{
    // One test a job (../shared/scope.md), calling the services as the pages call them.
    public class JobTests : StubTest
    {
        public JobTests(StubFixture stub) : base(stub) { }

        // LoginPage.Login and AdfsPage.Login keep the model this way.
        static async Task<LoginModel> Login(string username, string password)
        {
            // The stub rejects any grant_type other than password, and that includes ADFS codes.
            var result = await new LoginService().Authenticate(new LoginDataModel { username = username, password = password, grant_type = "password" });
            // A null result or one with Error set leaves App.Model as it was.
            if (result != null && !result.Error)
                App.Model = result;
            return result;
        }

        [Fact]
        public async Task LogInWithIdAndPassword()
        {
            var model = await Login(Peserta, PesertaPassword);

            Assert.False(model.Error);
            Assert.Equal("Ahmad Zaki bin Hassan", model.Name);
            Assert.Equal("U1001", model.User.UserId);
            // The stub returns only the events listed on the caller's account, and the related
            // lists are filtered to those events.
            Assert.Equal(new[] { 1, 2 }, model.Events.Select(e => e.Id));
            Assert.Equal(new[] { 101, 102, 103 }, model.Penceramah.Select(p => p.Id));
            Assert.Equal(new[] { 301, 302 }, model.Urusetia.Select(p => p.Id));
            // After a good sign-in, the test expects the token saved as JSON in Settings.AuthToken
            // and the model saved in Settings.Model.
            Assert.Equal(Peserta, JsonConvert.DeserializeObject<AuthToken>(Settings.AuthToken).UserName);
            Assert.Equal(model.Name, Settings.Model.Name);

            // A wrong password must come back as a model with Error set; a null result would make
            // this line throw.
            Assert.True((await Login(Peserta, "salah")).Error);
        }

        [Fact]
        public async Task OpenTheAppWithASavedSignIn()
        {
            await Login(Peserta, PesertaPassword);
            // Only the token is cleared, so the model saved by the sign-in is still there for
            // GetModel(false).
            Settings.AuthToken = string.Empty;

            var model = await new LoginService().GetModel(false);

            Assert.Equal("Ahmad Zaki bin Hassan", model.Name);
        }

        [Fact]
        public async Task LogInThroughAdfs()
        {
            var callback = await AdfsSignIn(Urusetia, UrusetiaPassword);
            Assert.Contains("Callback?code", callback);
            // The stub issues each code once and removes it from its table when it is redeemed, so
            // the second Login below with the same code has to fail.
            var code = HttpUtility.ParseQueryString(new Uri(callback).Query).Get("code");

            // The code goes in as the password under the ADFS user name, which the stub recognises
            // and swaps for the user the code was issued to.
            var model = await Login(Constants.UsernameAdfs, code);

            Assert.False(model.Error);
            Assert.Equal("Siti Aminah binti Yusof", model.Name);
            Assert.Equal(new[] { 1, 2, 3 }, model.Events.Select(e => e.Id));
            Assert.True((await Login(Constants.UsernameAdfs, code)).Error);
        }

        // What the sign-in page does in AdfsPage's web view: post the form, land on the callback.
        async Task<string> AdfsSignIn(string username, string password)
        {
            // Redirects are switched off so the callback address can be read from the Location
            // header instead of being followed.
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["username"] = username,
                ["password"] = password,
                ["redirect_uri"] = Constants.AdfsCallbackUrl
            });
            // A relative path with a leading slash replaces the base address's whole path, so this
            // reaches the root-level ADFS route rather than one under /EventApi/VNext/v3/.
            var response = await http.PostAsync(new Uri(new Uri(Stub.UrlBase), "/adfs/oauth2/authorize"), form);
            // An empty string means no redirect came back: after a failed sign-in the stub answers
            // with the form again.
            return response.Headers.Location?.ToString() ?? string.Empty;
        }

        [Fact]
        public async Task LogOut()
        {
            await Login(Peserta, PesertaPassword);

            // AppShell.MenuItem_Clicked
            Settings.AuthToken = string.Empty;
            Settings.Model = null;
            Settings.ModelDate = DateTime.MinValue;

            // With token, saved model and date all cleared, GetModel(false) must return null
            // rather than throw.
            Assert.Null(await new LoginService().GetModel(false));
        }

        [Fact]
        public async Task RefreshTheEventList()
        {
            // This signs in through RestService directly, skipping LoginService, so the saved
            // model can then be set by hand.
            await new RestService().Login(new LoginDataModel { username = Peserta, password = PesertaPassword, grant_type = "password" });
            Settings.Model = new LoginModel { Events = new List<EventModel> { new EventModel { Id = 9, NamaEvent = "Aktiviti Lama" } } };
            // The date is set a day back so the label built from it differs from the one built
            // after the refresh.
            Settings.ModelDate = DateTime.UtcNow.AddDays(-1);

            var viewModel = new EventViewModel();
            var before = viewModel.LastUpdate;
            // The constructor falls back to Settings.Model because StubTest cleared App.Model.
            Assert.Equal(new[] { 9 }, viewModel.Items.Select(e => e.Id));

            await viewModel.LoadEvents(true);

            // The fake event 9 must be replaced by the stub's events in both the view model and
            // App.Model.
            Assert.Equal(new[] { 1, 2 }, viewModel.Items.Select(e => e.Id));
            Assert.Equal(new[] { 1, 2 }, App.Model.Events.Select(e => e.Id));
            Assert.NotEqual(before, viewModel.LastUpdate);
        }

        [Fact]
        public async Task ProgrammeOfTheEvent()
        {
            await Login(Peserta, PesertaPassword);
            var service = new ProgramService();

            var groups = await service.GetProgram(App.Model.Events.Single(e => e.Id == 1));

            Assert.Equal(new[] { "08/12/2026", "09/12/2026" }, groups.Select(g => g.Tarikh));
            Assert.Equal(new[] { "Hari Pertama", "Hari Kedua" }, groups.Select(g => g.Title));
            // ProgramListPage.OnItemTapped finds each agenda item again.
            foreach (var item in groups.SelectMany(g => g))
            {
                // Each row carries ProgramId and ID so a tapped row can be traced back to its
                // agenda item in service.Programs.
                var agenda = service.Programs.First(p => p.Id == item.ProgramId).Agenda.First(a => a.Id == item.ID);
                Assert.Equal(item.NamaProgram, agenda.NamaProgram);
            }
            Assert.Equal(new[] { "Slaid Ucaptama" }, service.Programs[0].Agenda[1].Attachments.Select(a => a.FileTitle));
        }

        [Fact]
        public async Task Documents()
        {
            await Login(Peserta, PesertaPassword);
            var service = new AttachmentService();

            var list = await service.GetList(App.Model.Events.Single(e => e.Id == 1));
            var content = await service.GetAttachment(list[0].AttachmentId);
            // The link is fetched below with a new HttpClient and no token, because the stub's
            // Download route checks only the signed token, which stays valid for 15 minutes.
            var link = await service.GetDownloadUrl(list[0].AttachmentId);

            Assert.Equal(new[] { 501, 502 }, list.Select(a => a.AttachmentId));
            Assert.Equal("Slaid Ucaptama: Data Terbuka untuk Perkhidmatan Awam.", Encoding.UTF8.GetString(content));
            using (var http = new HttpClient())
                Assert.Equal(content, await http.GetByteArrayAsync(link));
            // For an unknown id the stub answers 404, and GetDownloadUrl is expected to return the
            // status text instead of throwing.
            Assert.Equal("Not Found", await service.GetDownloadUrl(999));
        }

        [Fact]
        public async Task RecordAttendance()
        {
            await Login(Peserta, PesertaPassword);
            CryptoModel crypto;
            using (var rest = new RestService())
                crypto = await rest.Post<CryptoModel, CryptoModel>(new CryptoModel { PlainText = "1", Encrypt = true }, "Crypto");
            var service = new AttendanceService();

            var eventId = await service.GetEventId($"https://events.example/Kehadiran?eid={HttpUtility.UrlEncode(crypto.CipherText)}&k=1");
            var first = await service.SaveAttendance(eventId, App.Model.User.UserId);
            // The stub keys each record by event and user, so this second save finds the key taken
            // and returns Error with a message.
            var again = await service.SaveAttendance(eventId, App.Model.User.UserId);
            // A string argument is expected to go out as the signature, which the stub matches
            // against each event's QRCodeSignature.
            var bySignature = await service.SaveAttendance("QDL-EVT-2-C41D02", App.Model.User.UserId);

            Assert.Equal(1, eventId);
            Assert.True(first.Result);
            Assert.True(again.Error);
            Assert.False(string.IsNullOrEmpty(again.ErrorMessage));
            Assert.True(bySignature.Result);
            Assert.Equal(2, bySignature.EventId);
        }

        [Fact]
        public async Task Notices()
        {
            await Login(Peserta, PesertaPassword);
            // One notice is marked read locally so the test can check that saved read flags are
            // merged into the fetched list.
            Settings.MaklumanRead = new List<MaklumanReadModel> { new MaklumanReadModel { RemoteId = "N-0101", Read = true } };
            var service = new NotificationService();

            var ofEvent = await service.GetMakluman(null, "Android", 1);
            var general = await service.GetMaklumanAm(null, "Android");

            // The stub sorts notices newest first by SentAt.
            Assert.Equal(new[] { "N-0102", "N-0101" }, ofEvent.Select(n => n.RemoteId));
            Assert.Equal(new[] { false, true }, ofEvent.Select(n => n.Read));
            var sentAt = new DateTime(2026, 12, 8, 9, 45, 0, DateTimeKind.Utc);
            // DisplayDate is local time, so the expected text is built the same way, which keeps
            // the test independent of the machine's time zone.
            Assert.Equal(sentAt.ToLocalTime().ToString("dd/MM/yyyy hh:mm tt"), ofEvent[0].DisplayDate);
            Assert.Equal(new[] { "N-0002", "N-0001" }, general.Select(n => n.RemoteId));
        }
    }
}
