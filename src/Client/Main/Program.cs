namespace PELDEBEX.Client.Main
{
    /// <summary>The program's start.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
