/*
 * Registers a new item under an existing checklist implement through two commands. One lets the
 * repository generate the identity; the other supplies it and is refused if that identity is
 * already taken. Both turn the request into an Atributos value and run the shared PreValidacao.
 * They then hand off to the private Handle overload, which builds the aggregate and adds it inside
 * a unit of work. Failures come back as a single event, and success as
 * ItemChecklistImplementoCadastrado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistImplemento
{
    internal sealed class CasoUsoCadastrarItemChecklistImplemento : CommandHandler<CadastrarItemChecklistImplemento>,
        CommandHandler<CadastrarItemChecklistImplementoComIdentidade>
    {
        private readonly RepositorioItemChecklistImplemento repositorioItemChecklistImplemento;
        private readonly RepositorioChecklistImplemento repositorioChecklistImplemento;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarItemChecklistImplemento(RepositorioItemChecklistImplemento repositorioItemChecklistImplemento, RepositorioChecklistImplemento repositorioChecklistImplemento, UnitOfWorkFactory unitOfWorkFactory)
            : base()
        {
            this.repositorioItemChecklistImplemento = repositorioItemChecklistImplemento;
            this.repositorioChecklistImplemento = repositorioChecklistImplemento;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarItemChecklistImplemento request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.ChecklistImplemento, request.Nome);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros!=null)
                return erros;

            // CriarNovaIdentidade is called only after validation passes, so a rejected command
            // never requests a new identity.
            var identidade = await repositorioItemChecklistImplemento.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarItemChecklistImplementoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.ChecklistImplemento, request.Nome);
            // Validation runs before the identity lookup. A request with both a duplicate name and
            // a taken identity therefore reports only the name.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            IdentidadeItemChecklistImplemento identidade = new IdentidadeItemChecklistImplemento(request.Identidade);
            // The read-side Existe is reached through a cast. A true result rejects the command
            // with IdentidadeItemChecklistImplementoJaExiste, and nothing is written.
            var identidadeEncontrada = await ((RepositorioLeituraItemChecklistImplemento) repositorioItemChecklistImplemento).Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new IdentidadeItemChecklistImplementoJaExiste(request.Identidade));

            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when every check passes and a one-event result otherwise; callers treat any
        /// non-null value as the final answer. The checks run in order and stop at the first
        /// failure, so a duplicate name hides a missing checklist.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            // NomeExiste receives only the name, not the parent checklist, so the uniqueness test
            // is not limited to one checklist.
            var nomeFoiEncontrado = await ((RepositorioLeituraItemChecklistImplemento) repositorioItemChecklistImplemento).NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeItemChecklistImplementoJaExiste(atributos.Nome.Valor));
            
            // Existe is called on the checklist repository, not the item repository, to confirm
            // that the parent checklist exists.
            var checklistImplementoFoiEncontrado = await ((RepositorioLeituraChecklistImplemento) repositorioChecklistImplemento).Existe(atributos.ChecklistImplemento, cancellationToken).NoSync();
            if (!checklistImplementoFoiEncontrado)
                return Resultado.Evento(new ChecklistImplementoNaoEncontrado(atributos.ChecklistImplemento.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeItemChecklistImplemento identidade, Atributos atributos, CancellationToken cancellationToken)
        {
            // The success event below reads identity, parent checklist and name back from this
            // aggregate rather than from the request.
            var implemento = new Modelo.ModuloChecklist.AgregadoItemChecklistImplemento.ItemChecklistImplemento(identidade, atributos.ChecklistImplemento, atributos.Nome);
            
            // Adicionar and Commit share one unit of work created with the caller's cancellation
            // token. If Adicionar throws, Commit is skipped and the using block disposes the unit.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioItemChecklistImplemento.Adicionar(implemento, unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ItemChecklistImplementoCadastrado(implemento.Identidade.Valor, implemento.IdentidadeChecklistImplemento.Valor, implemento.Nome.Valor));
        }

        /// <summary>
        /// Groups the wrapped request fields so both command shapes can share validation and
        /// creation. As a readonly struct it is passed by value into each call.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeChecklistImplemento ChecklistImplemento;
            public readonly NomeEntidade Nome;

            /// <summary>
            /// The int is the parent checklist's identity number, wrapped in
            /// IdentidadeChecklistImplemento, and the string is wrapped in NomeEntidade.
            /// </summary>
            public Atributos(int tipoItemChecklistImplemento, string nome)
                : this()
            {
                ChecklistImplemento = new IdentidadeChecklistImplemento(tipoItemChecklistImplemento);
                Nome = new NomeEntidade(nome);
            }
        }
    }
}
