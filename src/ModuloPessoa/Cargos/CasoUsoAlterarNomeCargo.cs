/*
 * Renames a cargo. It loads the cargo, applies the new name on the aggregate, rejects a name
 * already in use, then persists the cargo together with synchronization state in one unit of work
 * and returns NomeCargoAlterado. A missing cargo, an unchanged name and a duplicate name each end
 * early with their own result, and nothing is saved.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Infrastructure.DependencyInversion.Atributos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Cargos
{
    [Injetavel(Ciclo.PorSolicitacao)]
    internal sealed class CasoUsoAlterarNomeCargo : CommandHandler<AlterarNomeCargo>
    {
        private readonly RepositorioCargo repositorioCargo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCargo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeCargo(RepositorioCargo repositorioCargo, Sincronizador sincronizador, ProvedorComandosSincronizacaoCargo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioCargo = repositorioCargo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeCargo request, CancellationToken cancellationToken)
        {
            var cargo = await repositorioCargo.Restaurar(new IdentidadeCargo(request.Identidade), cancellationToken).NoSync();
            if (cargo == null) return Resultado.Evento(new CargoNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);
            // The name is applied to the in-memory aggregate before uniqueness is checked; it is
            // only saved further down, so any early return leaves storage untouched.
            var eventos = cargo.AlterarNome(nomeEntidade);

            // When the aggregate reports no change, this returns before NomeExiste runs, so such a
            // request never reaches the duplicate-name check.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            var nomeExiste = await repositorioCargo.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            // The duplicate event carries nomeEntidade.Valor, the value as held by NomeEntidade,
            // rather than request.NovoNome directly.
            if (nomeExiste) return Resultado.Evento(new NomeCargoJaExiste(nomeEntidade.Valor));

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The cargo and the synchronization state are saved in the same unit of work, and
            // Commit is reached only after both saves complete.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioCargo.Salvar(cargo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event echoes request.NovoNome and request.Identidade as received.
            return Resultado.Evento(new NomeCargoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
