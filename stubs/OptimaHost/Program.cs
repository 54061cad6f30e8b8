// Stand-in for Optima, the host: calls CHello's method args[0] as operator ADMIN, prints the result and document.
namespace OptimaHost
{
    using System;
    using System.Linq;
    using csharp.activex.sample;

    public static class Program
    {
        public static void Main(string[] args)
        {
            var dokument = new CDNHlmn.DokumentHaMag();
            object[] obiekty = { new CDNBase.Operator { Akronim = "ADMIN" }, new CDNBase.AdoSession(), dokument };
            var metoda = typeof(CHello).GetMethod(args[0]);
            int i = 1;
            Console.WriteLine(metoda.Invoke(new CHello(), metoda.GetParameters().Select(p => obiekty.FirstOrDefault(p.ParameterType.IsInstanceOfType) ?? Convert.ChangeType(args[i++], p.ParameterType)).ToArray()));
            foreach (var element in dokument.Elementy)
                Console.WriteLine(element.TowarID + ";" + element.Ilosc);
        }
    }
}
