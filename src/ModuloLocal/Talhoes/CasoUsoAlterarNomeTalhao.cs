/*
 * Renames a talhao, rejecting a name that is already in use. The aggregate is restored and renamed
 * in memory first; only when that is a real change is the repository asked whether the name
 * exists. A new name then opens a sync session and is saved with it in one unit of work. Results
 * are not found, no event, name already exists, or renamed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    internal sealed class CasoUsoAlterarNomeTalhao : CommandHandler<AlterarNomeTalhao>
    {
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTalhao(
            RepositorioTalhao repositorioTalhao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTalhao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTalhao = repositorioTalhao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTalhao request, CancellationToken cancellationToken)
        {
            Talhao talhao = await repositorioTalhao.Restaurar(new IdentidadeTalhao(request.Identidade), cancellationToken).NoSync();
            if (talhao == null)
                return Resultado.Evento(new TalhaoNaoEncontrado(request.Identidade));

            // NomeEntidade wraps the raw string; the checks and the stored name all use this value
            // rather than request.NovoNome.
            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

            DomainEventCollection eventos = talhao.AlterarNome(nomeEntidade);
            // This runs before the uniqueness check, so renaming a talhao to its current name
            // returns no event instead of matching its own name as a duplicate.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // NomeExiste is queried before the transaction opens, using the wrapped name.
            bool nomeJaExiste = await repositorioTalhao.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            if (nomeJaExiste)
                return Resultado.Evento(new NomeTalhaoJaExiste(nomeEntidade.Valor));

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // The rename and its sync commands are saved in one context and committed
                // together.
                await unitOfWork.Begin().NoSync();
                await repositorioTalhao.Salvar(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeTalhaoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
