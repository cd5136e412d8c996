/*
 * Reads an integer from the application settings by key. A missing key or a non-numeric value is
 * logged and 0 is returned, so 0 also stands for failure.
 */
using System;
using System.Configuration;

namespace Model.Concrete
{
    public class SConfiguration
    {
        public static int ReadAsInt(string key)
        {
            int val =0;
            try
            {
                val = int.Parse(ConfigurationManager.AppSettings[key]);
            }catch(Exception ex)
            {
                Console.WriteLine("Key Not Fount: {0}", key);
                Console.WriteLine("************************");
                Console.WriteLine(ex.ToString());
                Console.WriteLine("************************");
            }
            return val;
        }
    }
}
