using System;
using System.Text;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace SynTools
{
    /// <summary>
    /// The constructor probes fixed ports on ip. Each failed probe sets EtatOk to false and adds
    /// one line to etat.
    /// </summary>
    public class Firewall
    {
        public bool EtatOk = true;
        public System.Text.StringBuilder etat = new System.Text.StringBuilder();
        public Firewall(string ip)
        {
            // test port tcp
            try
            {
                System.Net.Sockets.TcpClient client = new TcpClient();
                // Convert.ToInt16 caps the port at 32767. A larger PortWebServerGare throws
                // OverflowException, which is reported as the port not responding. Connect blocks
                // until it connects or the system times out.
                client.Connect(ip, Convert.ToInt16(ClassConst.PortWebServerGare));
                EtatOk = true;
                client.Close();
                Console.WriteLine("online");
            }
            catch (Exception e)
            {
                EtatOk = false;
                etat.AppendLine("Le port TCP " + ClassConst.PortWebServerGare + " ne répond pas");
                Console.WriteLine("offline");
                Console.WriteLine(e.Message);

            }
            try
            {
                System.Net.Sockets.TcpClient client = new TcpClient();
                client.Connect(ip, Convert.ToInt16(5959));
                client.Close();
                Console.WriteLine("online");
            }
            catch (Exception e)
            {
                EtatOk = false;
                etat.AppendLine("Le port TCP 5959 ne répond pas");
                Console.WriteLine("offline");
                Console.WriteLine(e.Message);

            }

            // test port udp
            try
            {
                System.Net.Sockets.UdpClient client = new UdpClient();
                client.Connect(ip, Convert.ToInt16(9999));
                client.Close();
                Console.WriteLine("online");
            }
            catch (Exception e)
            {
                EtatOk = false;
                etat.AppendLine("Le port UDP 9999 ne répond pas");
                Console.WriteLine("offline");
                Console.WriteLine(e.Message);

            }
            try
            {
                System.Net.Sockets.UdpClient client = new UdpClient();
                client.Connect(ip, Convert.ToInt16(9998));
                client.Close();
                Console.WriteLine("online");
            }
            catch (Exception e)
            {
                etat.AppendLine("Le port UDP 9998 ne répond pas");
                EtatOk = false;
                Console.WriteLine("offline");
                Console.WriteLine(e.Message);
            }
        }
    }
}
