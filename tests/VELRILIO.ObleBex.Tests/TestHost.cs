using System.Reflection;
using Microsoft.AspNetCore.Builder;
using VELRILIO.ObleBex.Models;
using Xunit;

namespace VELRILIO.ObleBex.App
{
    // Test stand-in for the app's App class: App.xaml.cs derives from MAUI's Application, which is not served
    // here, so the tests hold the one piece of its state that the linked files use, as the pages set it.
    public static class App
    {
        public static LoginModel Model { get; set; }
    }
}

namespace VELRILIO.ObleBex.App.Tests
{
    // The device's preference store, which the phone gives Settings.
    public class MemoryPreferences : IPreferences
    {
        /// <summary>
        /// sharedName is ignored, so every shared store uses this one dictionary. Get casts, so a
        /// stored value of another type throws.
        /// </summary>
        readonly Dictionary<string, object> _values = new();

        public bool ContainsKey(string key, string sharedName = null) => _values.ContainsKey(key);
        public void Remove(string key, string sharedName = null) => _values.Remove(key);
        public void Clear(string sharedName = null) => _values.Clear();
        public void Set<T>(string key, T value, string sharedName = null) => _values[key] = value;
        public T Get<T>(string key, T defaultValue, string sharedName = null) =>
            _values.TryGetValue(key, out var value) ? (T)value : defaultValue;
    }

    // Starts the stub events API on a free loopback port for the whole run.
    public sealed class StubFixture : IAsyncLifetime
    {
        WebApplication _api;

        public string UrlBase { get; private set; }

        public async Task InitializeAsync()
        {
            // Preferences.Default is replaced through its non-public static SetDefault. This must
            // happen before anything touches Settings.
            typeof(Preferences).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)!
                .Invoke(null, new object[] { new MemoryPreferences() });
            // Port 0 lets the OS choose a free port, so the real address is only known from Urls
            // after StartAsync.
            _api = EventApi.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            await _api.StartAsync();
            UrlBase = _api.Urls.Single() + "/EventApi/VNext/v3/";
        }

        public async Task DisposeAsync() => await _api.DisposeAsync();
    }

    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<StubFixture> { }

    // Each test starts from cleared settings, pointed at the stub.
    [Collection("stub")]
    public abstract class StubTest
    {
        protected const string Peserta = "ahmad.zaki";
        protected const string PesertaPassword = "Peserta@2026";
        protected const string Urusetia = "siti.aminah";
        protected const string UrusetiaPassword = "Urusetia@2026";

        protected StubTest(StubFixture stub)
        {
            // The fixture is shared across the collection, so a token or model saved by an earlier
            // test is dropped here.
            Preferences.Default.Clear();
            App.Model = null;
            // Set after Clear, which would otherwise wipe it.
            Settings.UrlBase = stub.UrlBase;
            Stub = stub;
        }

        protected StubFixture Stub { get; }
    }
}
