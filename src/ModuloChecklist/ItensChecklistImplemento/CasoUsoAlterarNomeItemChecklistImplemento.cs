/*
 * Renames one checklist-implement item. It loads the aggregate by the request identity and lets
 * the aggregate apply the new name. It then checks that no item already uses that name, and only
 * then saves inside a unit of work. Each outcome is a single event: not found, duplicate name, or
 * renamed. A rename that changes nothing returns no event and writes nothing.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistImplemento
{
    internal sealed class CasoUsoAlterarNomeItemChecklistImplemento : CommandHandler<AlterarNomeItemChecklistImplemento>
    {
        private readonly RepositorioItemChecklistImplemento repositorioItemChecklistImplemento;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeItemChecklistImplemento(RepositorioItemChecklistImplemento repositorioItemChecklistImplemento, UnitOfWorkFactory unitOfWorkFactory)
            : base()
        {
            this.repositorioItemChecklistImplemento = repositorioItemChecklistImplemento;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeItemChecklistImplemento request, CancellationToken cancellationToken)
        {
            // The read operations live on RepositorioLeituraItemChecklistImplemento, so the
            // injected repository is cast to it. An implementation without that interface would
            // throw InvalidCastException here.
            var itemChecklistImplemento = await ((RepositorioLeituraItemChecklistImplemento) repositorioItemChecklistImplemento).Restaurar(new IdentidadeItemChecklistImplemento(request.Identidade), cancellationToken).NoSync();
            if (itemChecklistImplemento == null)
                return Resultado.Evento(new ItemChecklistImplementoNaoEncontrado(request.Identidade));
            var nomeEntidade = new NomeEntidade(request.NovoNome);
            var eventos = itemChecklistImplemento.AlterarNome(nomeEntidade);
            // The aggregate reports an identical name through a NenhumaAlteracaoFoiRealizada
            // event. Returning early skips both the duplicate-name query and the write.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // A true result means the new name is already in use and yields
            // NomeItemChecklistImplementoJaExiste. The aggregate has already been renamed in
            // memory, but it is dropped without being saved.
            var nenhumRegistroEncontrado = await((RepositorioLeituraItemChecklistImplemento)repositorioItemChecklistImplemento).NomeExiste(nomeEntidade, cancellationToken).NoSync();
            if (nenhumRegistroEncontrado)
                return Resultado.Evento(new NomeItemChecklistImplementoJaExiste(nomeEntidade.Valor));

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioItemChecklistImplemento.Salvar(itemChecklistImplemento, unitOfWork.Context).NoSync();
                // Commit runs only after Salvar completes. If Salvar throws, the using block
                // disposes the unit without reaching Commit.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeItemChecklistImplementoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
