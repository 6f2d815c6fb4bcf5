// Stand-in for the CompanyTec pump controller (a device): starts ServidorCbc on 127.0.0.1 at the
// port given on the command line (mono CbcController.exe PORT) and serves until the process ends.
using System;
using System.Threading;

namespace CbcController
{
    public class Program
    {
        public static void Main(string[] args)
        {
            int porta = args.Length > 0 ? Convert.ToInt32(args[0]) : 2001;
            ServidorCbc servidor = new ServidorCbc(porta);
            servidor.Iniciar();
            Console.WriteLine("CbcController em 127.0.0.1:" + servidor.Porta);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
