using System.Management;

namespace UC.InfoCollection.InfoCollectionTools
{
    internal class WmiObject(ManagementBaseObject managementObject)
    {
        /// <summary>
        /// Each read makes a new WmiValue for the named property.
        /// </summary>
        public WmiValue this[string propertyName] => new WmiValue(managementObject.Properties[propertyName]);
    }
}
