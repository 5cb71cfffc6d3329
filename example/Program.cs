using System;
using System.Reflection;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Logo");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Host.Run(line))
                {
                    break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException || e is InvalidCastException || e is OverflowException || e is TargetException)
            {
                Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
        }
        Host.Quit();
    }
}
