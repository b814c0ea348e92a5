/*
 * Loads settings from rateClick.xml beside the executable and downloads the central bank's rate
 * list once. It then connects to each listed company through the DI API and sets today's rate for
 * each configured currency. loadConfigurations must run before updateAllRatesInAllCompanies,
 * because it fills bankUrl, currencies and companies. Failures pass through errorHandled, which
 * logs them and then, depending on exceptionHandling, swallows them or lets them propagate.
 */
namespace rateClick
{
    using SAPbobsCOM;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Reads the central bank's daily currency rates and sets them in every SAP Business One
    /// company that rateClick.xml lists.
    /// </summary>
    public class ratesUpdater
    {
        public void loadConfigurations()
        {
            XmlDocument configuration = new XmlDocument();
            configuration.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rateClick.xml"));
            XmlElement root = configuration.DocumentElement;
            this.runHour = int.Parse(root.GetAttribute("runHour"));
            this.bankUrl = root.GetAttribute("bankUrl");
            // Entries are not trimmed, so a space after a comma becomes part of the code and then
            // matches no CURRENCYCODE.
            this.currencies = root.GetAttribute("currencies").Split(',');
            this.companies = root.SelectNodes("company");
        }

        public void updateAllRatesInAllCompanies()
        {
            XmlDocument rates = new XmlDocument();
            try
            {
                rates.Load(this.bankUrl);
            }
            catch (Exception ex) when (this.errorHandled(this.bankUrl, ex))
            {
                // Without the bank list no company is touched; with exceptionHandling 1 the filter
                // returns false and the exception leaves this method instead.
                return;
            }
            // Companies are independent: when errors are handled, a failing company is logged
            // under its companyDB and the loop moves on.
            foreach (XmlElement company in this.companies)
            {
                try
                {
                    this.updateRatesInCompany(company, rates);
                }
                catch (Exception ex) when (this.errorHandled(company.GetAttribute("companyDB"), ex))
                {
                }
            }
        }

        private void updateRatesInCompany(XmlElement settings, XmlDocument rates)
        {
            Company company = new Company();
            company.Server = settings.GetAttribute("server");
            company.DbServerType = (BoDataServerTypes)Enum.Parse(typeof(BoDataServerTypes), settings.GetAttribute("dbServerType"));
            company.CompanyDB = settings.GetAttribute("companyDB");
            company.UserName = settings.GetAttribute("userName");
            company.Password = settings.GetAttribute("password");
            // A non-zero result means no connection, so this throws before the try and Disconnect
            // is not called.
            if (company.Connect() != 0)
                throw new Exception(company.GetLastErrorDescription());
            try
            {
                SBObob bridge = (SBObob)company.GetBusinessObject(BoObjectTypes.BoBridge);
                foreach (string currency in this.currencies)
                {
                    XmlNode bankRate = rates.SelectSingleNode("/CURRENCIES/CURRENCY[CURRENCYCODE='" + currency + "']");
                    // A missing currency stops this company, but rates already set for earlier
                    // currencies stay set.
                    if (bankRate == null)
                        throw new Exception("The central bank lists no rate for " + currency);
                    // The bank quotes RATE per UNIT, so the rate for one unit is RATE / UNIT: JPY
                    // with RATE 2.5 and UNIT 100 gives 0.025. The invariant culture makes the dot
                    // the decimal separator, and a UNIT of 0 yields Infinity rather than an
                    // exception.
                    double rate = double.Parse(bankRate["RATE"].InnerText, CultureInfo.InvariantCulture) / double.Parse(bankRate["UNIT"].InnerText, CultureInfo.InvariantCulture);
                    bridge.SetCurrencyRate(currency, DateTime.Today, rate, false);
                    this.log(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", company.CompanyDB, currency, rate));
                }
            }
            finally
            {
                company.Disconnect();
            }
        }

        // Logs the error and tells the caller whether to go on (exceptionHandling 0) or throw it.
        private bool errorHandled(string source, Exception ex)
        {
            // This runs inside an exception filter, so the error is logged before any finally
            // block in the throwing frames runs, such as the Disconnect in updateRatesInCompany.
            this.log(source + " error: " + ex.Message);
            return this.exceptionHandling != 1;
        }

        private void log(string message)
        {
            // Nothing is written unless logOption is 1, and logFileName must then be set.
            if (this.logOption == 1)
                File.AppendAllText(this.logFileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
        }


        // Fields
        public int runHour;
        /// <summary>
        /// The caller sets these; exceptionHandling 1 makes errors propagate, and logOption 1 turns
        /// on logging to logFileName.
        /// </summary>
        public string logFileName;
        public int exceptionHandling;
        public int logOption;
        private string bankUrl;
        private string[] currencies;
        private XmlNodeList companies;
    }
}
