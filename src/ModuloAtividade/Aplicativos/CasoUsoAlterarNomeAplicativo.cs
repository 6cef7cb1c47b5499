/*
 * Handles the command that renames an application. It restores the aggregate by identity and asks
 * it to change its name. It stops early when the aggregate is missing, when the aggregate reports
 * no change, or when the new name already exists. On success it prepares synchronization commands
 * from the request, then writes the aggregate and those commands through one unit of work and
 * returns a name-changed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Aplicativos
{
    internal sealed class CasoUsoAlterarNomeAplicativo : CommandHandler<AlterarNomeAplicativo>
    {
        private readonly RepositorioAplicativo _repositorioAplicativo;
        private readonly Sincronizador _sincronizador;
        private readonly ProvedorComandosSincronizacaoAplicativo _comandosSincronizacao;
        private readonly UnitOfWorkFactory _unitOfWorkFactory;

        public CasoUsoAlterarNomeAplicativo(
            RepositorioAplicativo repositorioAplicativo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAplicativo comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            _repositorioAplicativo = repositorioAplicativo;
            _sincronizador = sincronizador;
            _comandosSincronizacao = comandosSincronizacao;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Every outcome is returned as events rather than thrown. Not-found, name-exists and
        /// renamed each yield one event, and an unchanged name yields none.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeAplicativo request, CancellationToken cancellationToken)
        {
            var aplicativo = await _repositorioAplicativo
                .Restaurar(new Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade.IdentidadeAplicativo(request.Identidade), cancellationToken).NoSync();

            // A default result is treated as not found and ends the call before anything is
            // written.
            if (aplicativo == default)
                return Resultado.Evento(new AplicativoNaoEncontrado(request.Identidade));

            var nome = new Solribex.Dominio.Modelo.NomeEntidade(request.NovoNome);
            var eventos = aplicativo.AlterarNome(nome);

            // When the aggregate reports no change, the call returns an empty result before any
            // name lookup, sync setup or write.
            if (eventos.ContainsAnyOfType<Solribex.Dominio.Modelo.NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The uniqueness check runs only after the aggregate has taken the new name. If the
            // name exists, the changed aggregate is returned from the method without being saved.
            if (await _repositorioAplicativo.NomeExiste(nome, cancellationToken).NoSync())
                return Resultado.Evento(new NomeAplicativoJaExiste(nome.Valor));

            // Sync commands are built from the request and initialized before the unit of work
            // opens, so only the saving happens inside it.
            var sincronizacao = await _sincronizador.Inicializar(_comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The aggregate and the synchronization record are saved through the same
            // unitOfWork.Context and share one Commit. Leaving the using block disposes the unit
            // of work.
            using (var unitOfWork = _unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await _repositorioAplicativo.Salvar(aplicativo, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado
                .Evento(new NomeAplicativoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
