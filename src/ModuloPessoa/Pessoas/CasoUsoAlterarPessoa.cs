/*
 * Performs a full person update by splitting it into six narrower commands. It sends them through
 * the bus one after another and concatenates the events each returns, in send order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas {
    internal sealed class CasoUsoAlterarPessoa : CommandHandler<AlterarPessoa> {
        private readonly Bus bus;

        public CasoUsoAlterarPessoa( Bus bus ) {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle( AlterarPessoa request, CancellationToken cancellationToken ) {
            List<EventMessage> eventos = new List<EventMessage>();
            // Each send is awaited before the next, so the sub-commands run in this fixed order.
            // Outcomes such as PessoaNaoEncontrada or a name clash arrive as events, so the later
            // sub-commands still run after them. An exception from any send stops the remaining
            // ones, and nothing here undoes sub-commands already sent.
            eventos.AddRange( await this.bus.Send( new AlterarNomePessoa( request.Identidade, request.NovoNome ), cancellationToken ).NoSync() );
            // Location, email and both phone numbers travel together as one contact change rather
            // than as separate commands.
            eventos.AddRange( await this.bus.Send( new AlterarContatoPessoa( request.Identidade, request.Pais, request.Estado, request.Cidade, request.Email, request.TelefonePrincipal, request.TelefoneSecundario ), cancellationToken ).NoSync() );
            eventos.AddRange( await this.bus.Send( new AlterarIdiomaPessoa( request.Identidade, request.Idioma ), cancellationToken ).NoSync() );
            eventos.AddRange( await this.bus.Send( new AlterarNivelAcessoPessoa( request.Identidade, request.NivelAcesso ), cancellationToken ).NoSync() );
            eventos.AddRange( await this.bus.Send( new ReassociarEmpresaPessoa( request.Identidade, request.NovaEmpresa ), cancellationToken ).NoSync() );
            eventos.AddRange( await this.bus.Send( new ReassociarCargoPessoa( request.Identidade, request.NovoCargo ), cancellationToken ).NoSync() );
            return eventos;
        }
    }
}
