/*
 * Handles a command that carries an item identity and a new name. It restores the item aggregate,
 * applies the name through the aggregate, and rejects the name if the repository reports that it
 * already exists. Only after those checks does it save the item in its own unit of work. Each
 * early exit returns a single event or Resultado.NenhumEvento before any unit of work is opened,
 * so nothing is written on those paths.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistVeiculo
{
    internal sealed class CasoUsoAlterarNomeItemChecklistVeiculo : CommandHandler<AlterarNomeItemChecklistVeiculo>
    {
        private readonly RepositorioItemChecklistVeiculo repositorioItemChecklistVeiculo;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeItemChecklistVeiculo(RepositorioItemChecklistVeiculo repositorioItemChecklistVeiculo,
                                                      UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioItemChecklistVeiculo = repositorioItemChecklistVeiculo;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeItemChecklistVeiculo request,
                                                            CancellationToken cancellationToken)
        {
            // Restaurar returning null is the not-found signal, and the event echoes the request's
            // raw identity back.
            var itemChecklistVeiculo =
                await repositorioItemChecklistVeiculo.Restaurar(new IdentidadeItemChecklistVeiculo(request.Identidade),
                                                                cancellationToken).NoSync();
            if (itemChecklistVeiculo == null)
                return Resultado.Evento(new ItemChecklistVeiculoNaoEncontrado(request.Identidade));

            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
            // AlterarNome changes the restored aggregate in memory and reports the outcome as
            // events. Only the NenhumaAlteracaoFoiRealizada case is inspected, so setting the
            // current name ends with no events and skips the existence query.
            var eventos = itemChecklistVeiculo.AlterarNome(nomeEntidade);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The duplicate check runs after the in-memory change. When it fails, the altered
            // aggregate is dropped, because Salvar is never called.
            bool nomeFoiEncontrado = await repositorioItemChecklistVeiculo.NomeExiste(nomeEntidade,
                                                                                      cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeItemChecklistVeiculoJaExiste(nomeEntidade.Valor));
            // Salvar is given the unit of work's context, and Commit is the last step inside the
            // using block. If Begin or Salvar throws, Commit is not reached.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioItemChecklistVeiculo.Salvar(itemChecklistVeiculo, unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            return Resultado.Evento(new NomeItemChecklistVeiculoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
