/*
 * Decides whether the connection counts as slow by timing a sample request to the license service
 * against a cutoff in milliseconds. IsSlowSpeed first checks name resolution through GetLicenseBL,
 * then runs GetLicenseBL.GetDummyKey on a separate thread and waits at most the cutoff; running
 * past it means slow. IsSlow instead samples one adapter's IPv4 byte counters one second apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;


namespace ValbeVik
{
   public class GetInternetSpeedBL
    {
        public static bool IsSlowSpeed()
        {
            List<string> activeAdapterNames = new List<string>();
            List<bool> adapterValues = new List<bool>();
            bool adapterValue = false;
            GetLicenseBL gt = new GetLicenseBL();
            // With no name resolution the check ends here and reports false, so an offline machine
            // is treated as not slow once the user has seen the message.
            bool chknetwork = gt.IsNetworkAvailable();
            if (!chknetwork)
            {
                MessageBox.Show("Datorn saknar internet anslutning.");
                return false;
            }
            
            int cutoff = System.Convert.ToInt32(GblVal.SlowSpeedCutOff);
            // Example: a cutoff of 3000 gives a three-second wait; if GetDummyKey finishes in 2.1
            // seconds the result is false, and if it is still running at 3 seconds the result is
            // true.
            if (RunWithTimeout(new ThreadStart(gt.GetDummyKey), TimeSpan.FromMilliseconds(cutoff)))
            {
                adapterValue = false;
            }
            else
            {
                adapterValue = true;
            }
            
            return adapterValue;

        }

        private static bool RunWithTimeout(ThreadStart threadStart, TimeSpan timeout)
        {
            Thread thread = new Thread(threadStart);
            thread.Start();
            // Join returns true only if the thread ended within the timeout. On timeout the thread
            // is aborted, which surfaces in GetDummyKey's catch block, so the probe still logs and
            // sets ThreadCompleted.
            bool returnValue = thread.Join(timeout);
            if (!returnValue) thread.Abort();
            return returnValue;
        }

        private static bool IsSlow(string connectionName)
        {
            NetworkInterface[] NIC = NetworkInterface.GetAllNetworkInterfaces();
            var discoveredNIC = NIC.
                                            Select((onic, index) => new { NIC = onic, Index = index }).
                                            ToArray().Where(item => item.NIC.Name == connectionName).
                                            SingleOrDefault();
            int selectedNICIndex = -1;
            if (discoveredNIC != null)
                selectedNICIndex = discoveredNIC.Index;

            // An adapter with no exact name match counts as slow.
            if (selectedNICIndex == -1)
                return true;

            NetworkInterface SelectedNetworkInterface = NIC[selectedNICIndex];
            IPv4InterfaceStatistics InterfaceNetworkStatistics = SelectedNetworkInterface.GetIPv4Statistics();
            long startBytesSent = InterfaceNetworkStatistics.BytesSent;
            long startBytesReceived = InterfaceNetworkStatistics.BytesReceived;
            Thread.Sleep(1000);
            InterfaceNetworkStatistics = SelectedNetworkInterface.GetIPv4Statistics();
            // Counter differences over the one-second sleep, divided by 1024, give KB per second.
            // For example, 20480 bytes received yields 20, which is not slow, while anything under
            // 15 counts as slow.
            int NICBytesSentSpeed = (int)((InterfaceNetworkStatistics.BytesSent - startBytesSent) / 1024);
            int NICBytesReceivedSpeed = (int)((InterfaceNetworkStatistics.BytesReceived - startBytesReceived) / 1024);

            string speed = SelectedNetworkInterface.Speed.ToString();

            GblVal.AppendLog(connectionName + " : " + "speed=" + speed);
            GblVal.AppendLog(" BytesSent=" + InterfaceNetworkStatistics.BytesSent.ToString());
            GblVal.AppendLog(" BytesReceived=" + InterfaceNetworkStatistics.BytesReceived.ToString());
            GblVal.AppendLog(" bytesSentSpeed=" + NICBytesSentSpeed.ToString());
            GblVal.AppendLog(" bytesReceivedSpeed=" + NICBytesReceivedSpeed.ToString());

            if (NICBytesReceivedSpeed < 15)
            {
                return true;
            }
            return false;
        }
    }
}
