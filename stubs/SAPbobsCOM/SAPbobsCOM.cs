// Stand-in for SAP Business One's DI API (SAPbobsCOM), which cannot be had here: only what
// rateClick.ratesUpdater calls. A company database is the folder Server/CompanyDB, and its
// currency rates table is the file ORTT.txt in that folder.
namespace SAPbobsCOM
{
    using System;
    using System.Globalization;
    using System.IO;

    public enum BoDataServerTypes { dst_MSSQL2019 }

    public enum BoObjectTypes { BoBridge }

    public class Company
    {
        public string Server { get; set; }
        public BoDataServerTypes DbServerType { get; set; }
        public string CompanyDB { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public int Connect()
        {
            string folder = Path.Combine(this.Server, this.CompanyDB);
            if (!Directory.Exists(folder))
            {
                this.lastError = "Company database not found: " + folder;
                return -1;
            }
            this.database = folder;
            return 0;
        }

        public string GetLastErrorDescription()
        {
            return this.lastError;
        }

        public void Disconnect()
        {
            this.database = null;
        }

        public object GetBusinessObject(BoObjectTypes type)
        {
            if (this.database == null)
                throw new InvalidOperationException("Not connected to a company.");
            return new SBObob(this.database);
        }

        // Fields
        private string database;
        private string lastError;
    }

    public class SBObob
    {
        internal SBObob(string database)
        {
            this.database = database;
        }

        public void SetCurrencyRate(string currency, DateTime date, double rate, bool userCurrency)
        {
            File.AppendAllText(Path.Combine(this.database, "ORTT.txt"), string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd} {1} {2}\n", date, currency, rate));
        }

        // Fields
        private string database;
    }
}
