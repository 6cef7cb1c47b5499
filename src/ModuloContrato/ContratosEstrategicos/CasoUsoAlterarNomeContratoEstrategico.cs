/*
 * Renames a strategic contract, which is identified by the pair of plan and activity type taken
 * from the command. It first restores the aggregate and asks it to change the name. It stops
 * without events when the aggregate reports no change. Only then does it check a non-null new name
 * for uniqueness. The synchronization session is created before the unit of work opens, and the
 * aggregate and the session are then saved through the same unit of work context before one
 * Commit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
    [InjetarUnidadeOfTrabalho]
    internal sealed class CasoUsoAlterarNomeContratoEstrategico
        : CommandHandler<AlterarNomeContratoEstrategico>
    {
        private readonly RepositorioContratoEstrategico repositorioContratoEstrategico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeContratoEstrategico(RepositorioContratoEstrategico repositorioContratoEstrategico, Sincronizador sincronizador, ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioContratoEstrategico = repositorioContratoEstrategico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Each return path yields a single event (not found, name taken, or renamed), except the
        /// no-change path, which returns Resultado.NenhumEvento.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeContratoEstrategico request, CancellationToken cancellationToken)
        {
            // The key is built from the two integer identities in the request; a null result means
            // no contract exists for that pair.
            ContratoEstrategico? contratoEstrategico =
                await repositorioContratoEstrategico.Restaurar(new IdentidadeContratoEstrategico(new IdentidadePlanejamento(request.IdentidadePlanejamento), new IdentidadeTipoAtividade(request.IdentidadeTipoAtividade)), cancellationToken).NoSync();

            if (contratoEstrategico == null)
            {
                return Resultado.Evento(new ContratoEstrategicoNaoEncontrado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade));
            }

            // A null NovoNome stays null: it is handed to AlterarNome as such and also skips the
            // uniqueness query below. The trailing ! only affects nullable analysis.
            NomeEntidade? novoNomeEntidade = request.NovoNome == null ? null : new NomeEntidade(request.NovoNome)!;
            var eventos = contratoEstrategico.AlterarNome(novoNomeEntidade);
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, nothing is persisted and no
            // synchronization session is started.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // This check is reached only after AlterarNome reported a change, so if the name is
            // already taken, whatever AlterarNome did in memory is simply never saved.
            if (novoNomeEntidade != null)
            {
                if (await repositorioContratoEstrategico.NomeExiste(novoNomeEntidade, cancellationToken).NoSync())
                    return Resultado.Evento(new NomeContratoEstrategicoJaExiste(novoNomeEntidade.Valor));
            }

            // Commands are built from the request and the session is initialized before the unit
            // of work exists, so this work happens outside it.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            // Both saves share unitOfWork.Context and Commit is the last step; if either save
            // throws, Commit is never reached and the using block disposes the unit of work.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioContratoEstrategico.Salvar(contratoEstrategico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The success event echoes the request's NovoNome string, which may be null, rather
            // than reading the name back from the aggregate.
            return Resultado
                .Evento(new NomeContratoEstrategicoAlterado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.NovoNome));
        }
    }
}
