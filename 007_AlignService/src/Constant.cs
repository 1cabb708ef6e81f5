/*
 * Publisher and product names for the data folder, plus the UDI link token and app id.
 */
namespace Align.Service
{
    class Constant
    {
        public const string ProductName = "AlignSvc";

        public const string Publisher = "SOLLEVO";

        public const string AlignSvcToken = "YOUR_ALIGNSVC_TOKEN";

        public const string AlignSvcAppId = "com.examplecorp.sollevo.alignsvc";
    }
}
