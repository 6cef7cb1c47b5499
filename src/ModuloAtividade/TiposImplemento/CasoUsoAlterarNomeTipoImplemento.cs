/*
 * Renames an existing implement type. It restores the aggregate by identity, lets the aggregate
 * apply the new name and rejects a name already in use. It then saves the aggregate and a
 * synchronization session in one unit of work. Each result comes back as event messages instead of
 * exceptions: not found, name already exists, no events when nothing changed, or the renamed
 * event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Model;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplemento
{
    internal sealed class CasoUsoAlterarNomeTipoImplemento : CommandHandler<AlterarNomeTipoImplemento>
    {
        private readonly RepositorioTipoImplemento repositorioTipoImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTipoImplemento(RepositorioTipoImplemento repositorioTipoImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoImplemento = repositorioTipoImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoImplemento request,
            CancellationToken cancellationToken)
        {
            TipoImplemento tipoImplemento = await repositorioTipoImplemento.Restaurar(
                    new IdentidadeTipoImplemento(request.Identidade),
                    cancellationToken)
                .NoSync();

            // A missing aggregate ends the command with TipoImplementoNaoEncontrado carrying the
            // requested identity, before any validation or write.
            if (tipoImplemento == null)
                return Resultado.Evento(new TipoImplementoNaoEncontrado(request.Identidade));

            NomeEntidade nomeEntidade = new(request.NovoNome);

            DomainEventCollection eventos = tipoImplemento.AlterarNome(nomeEntidade);

            // When the aggregate reports no change, the handler returns no events and skips the
            // duplicate-name query, the synchronization and the write.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The uniqueness query runs only after an actual change is reported; the aggregate is
            // already changed in memory here, but nothing is saved if the name is taken.
            bool nomeEncontrado = await repositorioTipoImplemento.NomeExiste(nomeEntidade, cancellationToken)
                .NoSync();

            if (nomeEncontrado)
                return Resultado.Evento(new NomeTipoImplementoJaExiste(nomeEntidade.Valor));

            // Synchronization commands are built from the request and initialized before the unit
            // of work opens; the session is only saved inside it.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                .NoSync();

            // Aggregate and session are saved through the same context before a single Commit; if
            // either save throws, Commit is skipped and the using block disposes the unit of work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin()
                    .NoSync();
                await repositorioTipoImplemento.Salvar(tipoImplemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context)
                    .NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeTipoImplementoAlterado(
                identidade: request.Identidade,
                novoNome:request.NovoNome) );
        }
    }
}
