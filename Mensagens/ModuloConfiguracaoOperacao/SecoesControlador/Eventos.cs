/*
 * Defines six immutable event messages that report outcomes for a controller section: registered,
 * removed, not found, name taken, renamed, and width and offsets changed. Each copies its
 * constructor arguments into get-only properties. The registered, removed, renamed and changed
 * events carry the section's Identidade. The name-taken event carries only the name, and the
 * not-found event only the identity.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador.Eventos
{
    /// <summary>
    /// Tells that a SecaoControlador was registered.
    /// </summary>
    public sealed class SecaoControladorCadastrada : EventMessage
    {
        /// <summary>
        /// The order is (identidade, controlador, nome, deslocamentoX, deslocamentoY, largura),
        /// which differs from the order in CadastrarSecaoControlador: (nome, deslocamentoX,
        /// deslocamentoY, largura, identidadeControlador). IdentidadeControlador arrives here as
        /// Controlador.
        /// </summary>
        public SecaoControladorCadastrada(int identidade, int controlador, string nome, float deslocamentoX, float deslocamentoY, float largura)
        {
            Identidade = identidade;
            Controlador = controlador;
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
        }

        public int Identidade { get; }

        public int Controlador { get; }

        public string Nome { get; }

        public float DeslocamentoX { get; }

        public float DeslocamentoY { get; }

        public float Largura { get; }
    }

    /// <summary>
    /// Tells that a SecaoControlador was removed.
    /// </summary>
    public sealed class SecaoControladorDescadastrada : EventMessage
    {
        /// <summary>
        /// Takes the same six values in the same order as SecaoControladorCadastrada, so the
        /// removed section's controller, name, offsets and width travel with the event rather than
        /// only its identity.
        /// </summary>
        public SecaoControladorDescadastrada(int identidade, int controlador, string nome, float deslocamentoX, float deslocamentoY, float largura)
        {
            Identidade = identidade;
            Controlador = controlador;
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
        }

        public int Identidade { get; }

        public int Controlador { get; }

        public string Nome { get; }

        public float DeslocamentoX { get; }

        public float DeslocamentoY { get; }

        public float Largura { get; }
    }

    /// <summary>
    /// Tells that no SecaoControlador has the identity given.
    /// </summary>
    public sealed class SecaoControladorNaoEncontrada : EventMessage
    {
        /// <summary>
        /// Carries only the identity that was looked up, so nothing else about the request is
        /// reported.
        /// </summary>
        public SecaoControladorNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Tells that another SecaoControlador already has the name given.
    /// </summary>
    public sealed class NomeSecaoControladorJaExiste : EventMessage
    {
        /// <summary>
        /// Carries no identity, so a listener learns only the clashing name, not which section
        /// already holds it.
        /// </summary>
        public NomeSecaoControladorJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a SecaoControlador was renamed.
    /// </summary>
    public sealed class NomeSecaoControladorAlterado : EventMessage
    {
        public NomeSecaoControladorAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Tells that the width and offsets of a SecaoControlador were changed.
    /// </summary>
    public sealed class ConfiguracaoSecaoControladorAlterada : EventMessage
    {
        /// <summary>
        /// Mirrors AlterarConfiguracaoSecaoControlador with the width before the offsets, unlike
        /// the registered event, where the width comes last. All three values are reported
        /// together.
        /// </summary>
        public ConfiguracaoSecaoControladorAlterada(int identidade, float novaLargura, float novoDeslocamentoX, float novoDeslocamentoY)
        {
            Identidade = identidade;
            NovaLargura = novaLargura;
            NovoDeslocamentoX = novoDeslocamentoX;
            NovoDeslocamentoY = novoDeslocamentoY;
        }

        public int Identidade { get; }

        public float NovaLargura { get; }

        public float NovoDeslocamentoX { get; }

        public float NovoDeslocamentoY { get; }
    }
}
