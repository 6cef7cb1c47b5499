/*
 * Changes a person's language. It loads the aggregate and applies the change in the domain. Only
 * when something actually changed does it build synchronization commands from the request and save
 * the person and the synchronization session through one unit of work. A missing person and an
 * unchanged language end the call early, before anything is written. Outcomes come back as event
 * messages rather than exceptions.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas {
    internal sealed class CasoUsoAlterarIdiomaPessoa : CommandHandler<AlterarIdiomaPessoa> {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarIdiomaPessoa( RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoPessoa comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory ) {
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle( AlterarIdiomaPessoa request, CancellationToken cancellationToken ) {
            // A null language in the request stays null instead of being wrapped. The final event
            // then reports null for it through the ?. on Idioma.
            Idioma idioma = request.Idioma != null ? new Idioma( request.Idioma ) : null;
            Pessoa pessoa = await this.repositorioPessoa.Restaurar( new IdentidadePessoa( request.Identidade ), cancellationToken ).NoSync();
            // Both early returns happen before any unit of work is opened. A missing person or an
            // unchanged language therefore writes nothing and starts no synchronization.
            if ( pessoa == null ) return Resultado.Evento( new PessoaNaoEncontrada( request.Identidade ) );
            DomainEventCollection eventos = pessoa.AlterarIdioma( idioma );
            if ( eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>() ) return Resultado.NenhumEvento;

            // The synchronization session is prepared before the transaction opens. It is then
            // saved through the same context as the person, so the single Commit call covers both
            // writes. If either save throws, Commit is skipped and the using block only disposes
            // the unit of work.
            SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar( this.comandosSincronizacao.CriarComandos( request ), cancellationToken ).NoSync();
            using ( UnitOfWork unitOfWork = this.unitOfWorkFactory.Create( cancellationToken ) ) {
                await unitOfWork.Begin().NoSync();
                await this.repositorioPessoa.Salvar( pessoa, unitOfWork.Context ).NoSync();
                await sincronizacao.Salvar( unitOfWork.Context ).NoSync();
                unitOfWork.Commit();
            }
            return Resultado.Evento( new IdiomaPessoaAlterado( pessoa.Identidade.Valor, pessoa.Idioma?.Cultura.Name ) );
        }
    }
}
