namespace rateClickTests
{
    using rateClick;
    using rateClickService;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using Xunit;

    public class serviceTests
    {
        public serviceTests()
        {
            // A new GUID folder per test instance keeps the tests from seeing each other's
            // companies.
            this.folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(this.folder, "A"));
            Directory.CreateDirectory(Path.Combine(this.folder, "B"));
            File.WriteAllText(Path.Combine(this.folder, "bank.xml"), "<CURRENCIES>" +
                "<CURRENCY><CURRENCYCODE>USD</CURRENCYCODE><UNIT>1</UNIT><RATE>3.5</RATE></CURRENCY>" +
                "<CURRENCY><CURRENCYCODE>JPY</CURRENCYCODE><UNIT>100</UNIT><RATE>2.5</RATE></CURRENCY></CURRENCIES>");
            // The service's dated log, as Main names it.
            this.serviceLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"brameVik\rateClick\Logs\") + string.Format("{0:yyyy-MM-dd}.log", DateTime.Now);
            // File.Delete does not throw for a missing file, and clearing the log lets the checks
            // see only this run.
            File.Delete(this.serviceLog);
        }

        // Writes rateClick.xml where ratesUpdater reads it, naming companies A and companyB in this.folder.
        private void configure(int runHour, string currencies = "USD,JPY", string companyB = "B")
        {
            // {0} takes the companyDB; company A always exists, while companyB may name a folder
            // that does not.
            string company = "<company server='" + this.folder + "' dbServerType='dst_MSSQL2019' companyDB='{0}' userName='u' password='p' />";
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rateClick.xml"),
                "<rateClick runHour='" + runHour + "' bankUrl='" + Path.Combine(this.folder, "bank.xml") + "' currencies='" + currencies + "'>" +
                string.Format(company, "A") + string.Format(company, companyB) + "</rateClick>");
        }

        private string[] rates(string company)
        {
            string file = Path.Combine(this.folder, company, "ORTT.txt");
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        [Fact]
        public void startLoadsTodaysRatesIntoEveryCompanyAndStopEndsTheTimer()
        {
            // Setting the run hour to the next hour means the rates checked here can only come
            // from start itself, not from a run-hour tick.
            this.configure((DateTime.Now.Hour + 1) % 24);
            service service = new service();
            service.start();
            string today = string.Format("{0:yyyy-MM-dd} ", DateTime.Today);
            foreach (string company in new[] { "A", "B" })
            {
                // JPY 0.025 is the bank file's RATE 2.5 divided by its UNIT 100.
                Assert.Equal(new[] { today + "USD 3.5", today + "JPY 0.025" }, this.rates(company));
                Assert.Contains(company + " JPY 0.025", File.ReadAllText(this.serviceLog));
            }
            service.stop();
            // Reads the private mainTimer field; Change on a disposed Timer throws
            // ObjectDisposedException, which shows that stop disposed it.
            Timer timer = (Timer)typeof(Main).GetField("mainTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            Assert.Throws<ObjectDisposedException>(() => timer.Change(0, Timeout.Infinite));
        }

        [Fact]
        public void timerTickUpdatesOnlyInRunHourAndOnceADay()
        {
            service service = new service();
            this.configure((DateTime.Now.Hour + 1) % 24);
            service.tick();
            Assert.Empty(this.rates("A"));
            // A tick should update only once runHour equals the current hour, and the second tick
            // on the same day must add nothing.
            this.configure(DateTime.Now.Hour);
            service.tick();
            service.tick();
            // Two lines mean one update of USD and JPY, not two.
            Assert.Equal(2, this.rates("A").Length);
        }

        [Theory]
        [InlineData("USD,JPY", "missing", "missing")]
        [InlineData("USD,CHF", "B", "CHF")]
        public void updateLogsAndThrowsAnError(string currencies, string companyB, string cause)
        {
            // The first case names a company folder that does not exist, so Connect fails with its
            // path; the second asks for CHF, which the bank file lacks.
            this.configure(0, currencies, companyB);
            ratesUpdater updater = new ratesUpdater();
            updater.loadConfigurations();
            updater.logFileName = Path.Combine(this.folder, "update.log");
            // After being logged, errors propagate out of updateAllRatesInAllCompanies instead of
            // being swallowed.
            updater.exceptionHandling = 1;
            updater.logOption = 1;
            Exception error = Assert.ThrowsAny<Exception>(updater.updateAllRatesInAllCompanies);
            Assert.Contains(cause, error.Message);
            Assert.Contains(error.Message, File.ReadAllText(updater.logFileName));
        }

        // The service as the service host drives it: OnStart, OnStop, and a tick of its timer.
        private class service : Main
        {
            public void start()
            {
                this.OnStart(new string[0]);
            }

            public void stop()
            {
                this.OnStop();
            }

            public void tick()
            {
                // timerTick is private to Main, so it is invoked by reflection with the service as
                // its one argument.
                typeof(Main).GetMethod("timerTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { this });
            }
        }


        // Fields
        private string folder;
        private string serviceLog;
    }
}
