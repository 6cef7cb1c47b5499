/*
 * Renames a person, rejecting a name the repository reports as already existing. The new name is
 * applied to the aggregate first. If the domain reports no change, the call returns with no event
 * before the uniqueness query runs. Otherwise NomeExiste is checked, and only a name it does not
 * report leads to building synchronization commands and saving the person and synchronization
 * session in one unit of work.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas {
    internal sealed class CasoUsoAlterarNomePessoa : CommandHandler<AlterarNomePessoa> {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomePessoa( RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoPessoa comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory ) {
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle( AlterarNomePessoa request, CancellationToken cancellationToken ) {
            Pessoa pessoa = await this.repositorioPessoa.Restaurar( new IdentidadePessoa( request.Identidade ), cancellationToken ).NoSync();
            if ( pessoa == null ) return Resultado.Evento( new PessoaNaoEncontrada( request.Identidade ) );

            // The name is built once from the raw request text and reused for the domain change,
            // the existence query and the clash event, so all three see the same value.
            NomeEntidade nomeEntidade = new NomeEntidade( request.NovoNome );
            DomainEventCollection eventos = pessoa.AlterarNome( nomeEntidade );
            // The no-change test comes before NomeExiste, so a request the domain reports as
            // unchanged skips the uniqueness query entirely.
            if ( eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>() ) return Resultado.NenhumEvento;
            // A clash is returned as a NomePessoaJaExiste event, not thrown. The renamed aggregate
            // is left unsaved because the method returns before the unit of work is created.
            if ( await this.repositorioPessoa.NomeExiste( nomeEntidade, cancellationToken ).NoSync() ) return Resultado.Evento( new NomePessoaJaExiste( nomeEntidade.Valor ) );

            SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar( this.comandosSincronizacao.CriarComandos( request ), cancellationToken ).NoSync();
            using ( UnitOfWork unitOfWork = this.unitOfWorkFactory.Create( cancellationToken ) ) {
                await unitOfWork.Begin().NoSync();
                await this.repositorioPessoa.Salvar( pessoa, unitOfWork.Context ).NoSync();
                await sincronizacao.Salvar( unitOfWork.Context ).NoSync();
                unitOfWork.Commit();
            }

            // The event reads the name back from the aggregate rather than from the request, and
            // uses the identity exactly as the request sent it.
            return Resultado.Evento( new NomePessoaAlterado( request.Identidade, pessoa.Nome.Valor ) );
        }
    }
}
