/*
 * Connects over TCP port 13 to one of the two hosts in serverPool, chosen at random on each try,
 * and turns the fixed-layout text reply into a DateTime. Up to five tries are made. A refused
 * connection, a reply without the expected tag, or a parse error simply moves on to the next try.
 * If no try succeeds, the caller gets DateTime.Today, which is local midnight.
 */
using System;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace RENVABEX.Classes
{
    /// <summary>
    /// Reads the current date from the NIST daytime servers.
    /// </summary>
    class GetCurrentDate
    {
      
        public static DateTime GetNistDate(bool convertToLocalTime)
        {
           
         Random rnd = new Random(DateTime.Now.Millisecond);
            DateTime nistTime = DateTime.Today;
            string timeMessage = string.Empty;
            string[] serverPool = { "time-a.nist.gov", "time-b.nist.gov" };
               
    for (int attempt = 0; attempt < 5; attempt++)
            {
                try
                {
                    StreamReader sr =
                        new StreamReader(new TcpClient(serverPool[rnd.Next(0, serverPool.Length)], 13).GetStream());
                    timeMessage = sr.ReadToEnd();
                    sr.Close();

                    // Only a reply longer than 47 characters with UTC(NIST) at positions 38 to 46
                    // is parsed; any other reply is skipped and the loop tries again.
                    if (timeMessage.Length > 47 && timeMessage.Substring(38, 9).Equals("UTC(NIST)"))
                    {
                        int mjd = int.Parse(timeMessage.Substring(1, 5));
                        int yr = int.Parse(timeMessage.Substring(7, 2));
                        int mo = int.Parse(timeMessage.Substring(10, 2));
                        int dy = int.Parse(timeMessage.Substring(13, 2));
                        int hr = int.Parse(timeMessage.Substring(16, 2));
                        int mm = int.Parse(timeMessage.Substring(19, 2));
                        int sc = int.Parse(timeMessage.Substring(22, 2));

                        // The reply carries a two-digit year. For example, yr 24 with mjd 60000
                        // becomes 2024, while an mjd of 51544 or less adds 1999 instead.
                        if (mjd > 51544) yr += 2000; else yr += 1999;

                        nistTime = new DateTime(yr, mo, dy, hr, mm, sc);
                        // new DateTime gives Kind Unspecified, which ToLocalTime treats as UTC, so
                        // the server time is shifted into the machine's time zone.
                        if (convertToLocalTime) nistTime = nistTime.ToLocalTime();

                        break;
                    }
                }
                catch (Exception)
                { 
                }
            }
            return nistTime;
        }
    }
}
