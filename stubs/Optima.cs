// Stand-in for Comarch ERP Optima's COM types (CDNBase, CDNHlmn): only the members that optimaEdi uses.
namespace CDNBase
{
    public interface ILogin
    {
        Operator OperatorParam { get; }
    }

    public class Operator : ILogin
    {
        public string Akronim;

        public Operator OperatorParam => this;
    }

    public class AdoSession
    {
    }
}

namespace CDNHlmn
{
    using System.Collections.Generic;

    public class DokumentHaMag
    {
        public List<ElementHaMag> Elementy = new List<ElementHaMag>();
    }

    public class ElementHaMag
    {
        public int TowarID;
        public decimal Ilosc;
    }
}
