using System.Linq;
using System.Text;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo
{
    /// <summary>
    /// A phone number kept as its digits, with a leading plus when it was written with one.
    /// </summary>
    public sealed record NumeroTelefone
    {
        private NumeroTelefone(string valor)
        {
            Valor = valor;
        }

        public string Valor { get; }

        /// <summary>
        /// Reads a number written with digits, an optional leading plus, and spaces, dots,
        /// hyphens or parentheses as separators; false when the text holds anything else or no
        /// digit at all.
        /// </summary>
        public static bool TentarInterpretar(string texto, out NumeroTelefone numero)
        {
            numero = null;
            if (texto == null)
                return false;

            var limpo = texto.Trim();
            var construtor = new StringBuilder();
            if (limpo.StartsWith("+"))
            {
                construtor.Append('+');
                limpo = limpo.Substring(1);
            }

            foreach (var caractere in limpo)
            {
                if (char.IsAsciiDigit(caractere))
                    construtor.Append(caractere);
                else if (caractere != ' ' && caractere != '.' && caractere != '-' && caractere != '(' && caractere != ')')
                    return false;
            }

            if (!construtor.ToString().Any(char.IsAsciiDigit))
                return false;

            numero = new NumeroTelefone(construtor.ToString());
            return true;
        }

        public override string ToString()
        {
            return Valor;
        }
    }
}
