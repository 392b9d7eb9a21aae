/*
 * Formats an age string in Chinese units from a birth time and a reference time, and reads the
 * local host name and addresses through DNS. GetVAge picks its unit by span: hours up to three
 * days, months and days under a year, years and months beyond that.
 */
using System;
using System.Net;
using System.Net.Sockets;
namespace MimeDor
{
    public class PublicFuncClass
    {
        public static string GetVAge(DateTime dCurrentDay,DateTime dBirthDay)
        {
            string ls_result = "";

            // A reference time before the birth time gives an empty string.
            if (dCurrentDay < dBirthDay)
            {
                return ls_result;
            }

            if (dCurrentDay.AddDays(-3) <= dBirthDay)
            {
                // Hours are calendar-day difference times 24 plus the hour-of-day difference,
                // minutes ignored: born at 22:00 one day, now 03:00 the next gives 24 + (3 - 22) =
                // 5. A result of 0 is shown as 1.
                int li_hour = dCurrentDay.Hour - dBirthDay.Hour;
                li_hour = (dCurrentDay.Date - dBirthDay.Date).Days * 24 + li_hour;
                if (li_hour == 0)
                    li_hour = 1;

                ls_result = li_hour.ToString() + "小时";
                return ls_result;
            }

            if (dCurrentDay.AddYears(-1) < dBirthDay)
            {
                int li_day,li_month;

                if (dCurrentDay.Day >= dBirthDay.Day)
                {
                    li_day = dCurrentDay.Day - dBirthDay.Day;
                    li_month = dCurrentDay.Month - dBirthDay.Month ;
                    if (li_month < 0) 
                        li_month = li_month + 12;
                }
                else
                {
                    // When the current day-of-month is below the birth one a month is borrowed:
                    // days are the previous month's length minus the shortfall. Born the 20th of
                    // month 1, now the 5th of month 3 in a non-leap year: 28 - (20 - 5) = 13 days
                    // and 3 - 1 - 1 = 1 month, giving 1月13天.
                    DateTime  ldt_temp = dCurrentDay.AddMonths(-1);
                    li_day = (dCurrentDay.Date - ldt_temp.Date).Days - (dBirthDay.Day - dCurrentDay.Day);
                    li_month = dCurrentDay.Month - dBirthDay.Month - 1;
                    if (li_month < 0) 
                        li_month = li_month + 12;
                }

                // Zero months shows days only and zero days shows months only.
                if (li_month == 0)
                {
                    ls_result = li_day.ToString() + "天";
                }
                else if (li_day == 0)
                {
                    ls_result = li_month.ToString() + "月";
                }
                else
                {
                    ls_result = li_month.ToString() + "月" + li_day.ToString() + "天";
                }

                return ls_result;
            
            }

            // Years and months: a negative month difference borrows 12 from the year, and an
            // unreached day-of-month takes one more month. Born the 15th of month 8 in year Y, now
            // the 10th of month 3 in Y+10: 10 years and -5 months become 9 and 7, then the day
            // drops it to 6, giving 9岁6月.
            int li_year = dCurrentDay.Year - dBirthDay.Year;
			int li_month2 = dCurrentDay.Month - dBirthDay.Month;
			if (li_month2 < 0)
			{
				li_month2 = li_month2 + 12;
				li_year = li_year - 1;
			}
			if (dCurrentDay.Day < dBirthDay.Day)
				li_month2 = li_month2 - 1;
			if (li_month2 < 0)
			{
				li_month2 = li_month2 + 12;
				li_year = li_year - 1;
			}
			
			if (li_month2 == 0)
			{
				ls_result = li_year.ToString() + "岁"; 
			}
			else
			{
				ls_result = li_year.ToString() + "岁" + li_month2.ToString() + "月";
			}

            return ls_result;
            
        }

        // Get IP address of current PC.
        public static   string GetMyIpAddress()
        {
            IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
            // Takes the first DNS entry for the host name, which may be IPv6; GetHosVIP returns
            // the first IPv4 address instead, or an empty string when there is none.
            IPAddress MyIpAddress = IpEntry.AddressList[0];
            return MyIpAddress.ToString();

        }

        // Get name of current PC.
        public static   string GetMyComputerName()
        {
            string MyComputerName = Dns.GetHostName();
            return MyComputerName;
        }

        //获得本机的可用IP
        public static string GetHosVIP()
        {
            string VIP = "";
            IPAddress[] Ips = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress Ip in Ips)
            {
                if (Ip.AddressFamily.Equals(AddressFamily.InterNetwork))
                {
                    VIP = Ip.ToString();
                    break;
                }
            }
            return VIP;
        }
    }
}
