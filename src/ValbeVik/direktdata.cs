/*
 * The registration record that GetLicenseBL posts to the licence service as DataContract XML.
 */
using System.Runtime.Serialization;

namespace ValbeVik
{
    [DataContract]
    public class direktdata
    {
        [DataMember] public string ProductName { get; set; }
        [DataMember] public string HardwareSerial { get; set; }
        [DataMember] public string SerialKey { get; set; }
        [DataMember] public string MACAddress { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string ApplicationCode { get; set; }
        [DataMember] public string CompanyName { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string Phone { get; set; }
        [DataMember] public string Address { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public string AuthCode { get; set; }
    }
}
