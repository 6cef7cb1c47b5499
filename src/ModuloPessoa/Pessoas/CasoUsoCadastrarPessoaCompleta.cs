/*
 * Registers a person and then, optionally, sets contact data and language, each as a separate
 * command sent through the bus. It returns every event produced, in the order the events came
 * back.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    internal sealed class CasoUsoCadastrarPessoaCompleta : CommandHandler<CadastrarPessoaCompleta>
    {
        private readonly Bus bus;

        public CasoUsoCadastrarPessoaCompleta(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarPessoaCompleta request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            eventos.AddRange(await bus.Send(new CadastrarPessoa(
                request.Nome,
                request.IdentidadeEmpresa,
                request.IdentidadeCargo,
                request.NivelAcesso,
                request.Login,
                request.Senha), cancellationToken).NoSync());

            // If there is no PessoaCadastrada, registration was refused (for example, a taken
            // login). Those events are returned and no follow-up command is sent.
            PessoaCadastrada pessoaCadastrada = eventos.FirstOfTypeOrDefault<PessoaCadastrada>();

            if (pessoaCadastrada == null) return eventos;

            // Contact is updated if any one of the six fields is set. For example, a request with
            // only Email given still sends AlterarContatoPessoa, with the other five fields null.
            if (request.Pais != null || request.Estado != null || request.Cidade != null ||
                request.Email != null || request.TelefonePrincipal != null || request.TelefoneSecundario != null)
            {
                eventos.AddRange(await bus.Send(new AlterarContatoPessoa(
                    pessoaCadastrada.Identidade,
                    request.Pais,
                    request.Estado,
                    request.Cidade,
                    request.Email,
                    request.TelefonePrincipal,
                    request.TelefoneSecundario), cancellationToken).NoSync());
            }

            if (request.Idioma != null)
            {
                // Language is sent after contact and uses the identity reported in the
                // registration event, not one taken from the request.
                eventos.AddRange(await bus.Send(new AlterarIdiomaPessoa(pessoaCadastrada.Identidade, request.Idioma), cancellationToken).NoSync());
            }

            return eventos;
        }
    }
}
