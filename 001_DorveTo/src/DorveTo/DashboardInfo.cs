/*
 * Holds a set of order and activation counters for a dashboard and fills them from an XML reply
 * through ParseResults. Every counter starts at -1, and a parse overwrites only the counters whose
 * elements are present. So after a call, a counter may still be -1 or may keep a value from an
 * earlier parse. Parse failures are reported through the return value and the message argument
 * rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace DorveTo
{
    [ProgId("Bratelor.DashboardInfo")]
    [Guid("B2A74779-F74C-4355-81F6-5E914BCE446D")]
    [ComVisible(true)]
    public class DashboardInfo : IDashboardInfo
    {
        /// <summary>
        /// -1 means this counter has never been filled. ParseResults leaves it unchanged when its
        /// element is missing.
        /// </summary>
        private int totalOrders = -1;
        private int totalCustomers = -1;
        private int todaysOrders = -1;
        private int yesterdaysOrders = -1;
        private int recentOrders = -1;
        private int upcomingRenewals = -1;
        private int nonActivatedOrders = -1;
        private int recentActivations = -1;
        private int recentDeactivations = -1;
        private List<QlmNewsArticle> news = new List<QlmNewsArticle>();

        public int TotalOrders { get=>totalOrders; set=>totalOrders=value; }
        public int TotalCustomers { get=>totalCustomers; set=>totalCustomers=value; }
        public int TodaysOrders { get=>todaysOrders; set=>todaysOrders=value; }
        public int YesterdaysOrders { get=>yesterdaysOrders; set=>yesterdaysOrders=value; }
        public int RecentOrders { get=>recentOrders; set=>recentOrders=value; }
        public int UpcomingRenewals { get=>upcomingRenewals; set=>upcomingRenewals=value; }
        public int NonActivatedOrders { get=>nonActivatedOrders; set=>nonActivatedOrders=value; }
        public int RecentActivations { get=>recentActivations; set=>recentActivations=value; }
        public int RecentDeactivations { get=>recentDeactivations; set=>recentDeactivations=value; }

        /// <summary>
        /// Returns true when the XML loaded and every counter element present held an integer. A
        /// null input returns false with the message empty. Any exception from loading or parsing
        /// is caught, turns the result false, and puts a constructed error text in message.
        /// </summary>
        public bool ParseResults(string results, ref string message)
        {
            bool res;
            bool ok = true;
            // Cleared first so an error from an earlier call is not carried over, even on the
            // early null return.
            message = string.Empty;

            // Null is rejected before XmlDocument is touched, so this path never produces an error
            // message.
            if (results == null)
            {
                res = ok = false;
                return res;
            }

            try
            { 
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // input.
                doc.XmlResolver = null;
                doc.LoadXml(results);
                // Selecting from the document only matches a root element named DashboardCounters.
                // If the root has another name, no counter is set and the method still returns
                // true.
                XmlNode container = doc.SelectSingleNode("DashboardCounters");

                if (container != null)
                {
                    XmlNode node;

                    // Each counter follows the same pattern: a missing element is skipped, while
                    // text that int.Parse rejects or that overflows throws into the catch. For
                    // example, with TotalOrders 5 and TodaysOrders "x", TotalOrders becomes 5,
                    // TodaysOrders keeps its old value, and the call returns false.
                    node = container.SelectSingleNode("TotalOrders");
                    if (node != null)
                        TotalOrders = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("TotalCustomers");
                    if (node != null)
                        TotalCustomers = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("TodaysOrders");
                    if (node != null)
                        TodaysOrders = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("YesterdaysOrders");
                    if (node != null)
                        YesterdaysOrders = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("RecentOrders");
                    if (node != null)
                        RecentOrders = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("UpcomingRenewals");
                    if (node != null)
                        UpcomingRenewals = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("NonActivatedOrders");
                    if (node != null)
                        NonActivatedOrders = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("RecentActivations");
                    if (node != null)
                        RecentActivations = int.Parse(node.InnerText);

                    node = container.SelectSingleNode("RecentDeactivations");
                    if (node != null)
                        RecentDeactivations = int.Parse(node.InnerText);
                }
            }
            catch (Exception ex)
            {
                // Counters assigned before the failing element keep their new values, so a false
                // result can leave the object partly updated.
                ok = false;
                // The error text is built from the raw reply and the exception, passing an empty
                // string as the third argument.
                message = QlmLicense.ConstructConnectionErrorResponse(results, ex, string.Empty);
            }

            res = ok;
            return res;
        }
    }
}
