/*
 * Probes a host's ports once, at construction: TCP on the port from ClassConst.PortWebServerGare
 * and on 5959, then UDP on 9999 and 9998. Each probe has its own try block, so every port is tried
 * even after an earlier failure. Each failure sets EtatOk to false and appends one line to etat.
 * Only the first probe sets EtatOk back to true, and it runs before the others, so EtatOk ends
 * true only when all four succeed.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace SynTools
{
    public class Firewall
    {
        public bool EtatOk = true;
        public System.Text.StringBuilder etat = new System.Text.StringBuilder();
        public Firewall(string ip)
        {
            // test port tcp
            try
            {
                using (System.Net.Sockets.TcpClient client = new TcpClient())
                {
                    // Convert.ToInt16 throws for a port above 32767; that exception is caught
                    // below like a refused connection and reported as the port not responding.
                    client.Connect(ip, Convert.ToInt16(ClassConst.PortWebServerGare));
                    EtatOk = true;
                    client.Close();
                    Console.WriteLine("online");
                }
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
                using (System.Net.Sockets.TcpClient client = new TcpClient())
                {
                    // Connect blocks until the handshake completes or the operating system gives
                    // up, so an unreachable host can hold the constructor that long for each TCP
                    // port.
                    client.Connect(ip, 5959);
                    client.Close();
                    Console.WriteLine("online");
                }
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
                using (System.Net.Sockets.UdpClient client = new UdpClient())
                {
                    // For UDP, Connect only sets the default remote endpoint and sends nothing;
                    // the probe in SonderUdp is what actually tests the port.
                    client.Connect(ip, 9999);
                    SonderUdp(client);
                    client.Close();
                    Console.WriteLine("online");
                }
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
                using (System.Net.Sockets.UdpClient client = new UdpClient())
                {
                    client.Connect(ip, 9998);
                    SonderUdp(client);
                    client.Close();
                    Console.WriteLine("online");
                }
            }
            catch (Exception e)
            {
                etat.AppendLine("Le port UDP 9998 ne répond pas");
                EtatOk = false;
                Console.WriteLine("offline");
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// UDP Connect sends nothing: a closed port answers this datagram with an ICMP "port
        /// unreachable", which makes Receive throw. A port that stays silent for a second, open or
        /// filtered, is taken as open.
        /// </summary>
        private static void SonderUdp(UdpClient client)
        {
            // The one-second timeout bounds each UDP probe. A datagram received within it also
            // counts as open, and any socket error other than a timeout propagates to the
            // constructor's catch.
            client.Client.ReceiveTimeout = 1000;
            client.Send(new byte[1], 1);
            try
            {
                System.Net.IPEndPoint distant = null;
                client.Receive(ref distant);
            }
            catch (SocketException se) when (se.SocketErrorCode == SocketError.TimedOut) { }
        }
    }
}
