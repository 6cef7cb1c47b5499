/*
 * Registers an implement checklist, either with a repository-generated identity or with one
 * supplied by the caller. Both entry points wrap the name in Atributos, reject a duplicate name
 * through PreValidacao and then share a private Handle. That Handle creates the aggregate and adds
 * it inside one unit of work. No synchronization session is involved, so only the aggregate is
 * written. Outcomes are returned as event messages.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsImplemento
{
    internal sealed class CasoUsoCadastrarChecklistImplemento :
        CommandHandler<CadastrarChecklistImplemento>,
        CommandHandler<CadastrarChecklistImplementoComIdentidade>
    {
        private readonly RepositorioChecklistImplemento repositorioChecklistImplemento;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarChecklistImplemento(RepositorioChecklistImplemento repositorioChecklistImplemento,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioChecklistImplemento = repositorioChecklistImplemento;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        #region Interface Command

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarChecklistImplemento request,
            CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(nome: request.Nome);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken)
                .NoSync();
            // A non-null list means the name is taken; it is returned unchanged and no identity is
            // generated.
            if (erros != null) return erros;

            IdentidadeChecklistImplemento identidade = await repositorioChecklistImplemento.CriarNovaIdentidade(cancellationToken)
                .NoSync();
            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarChecklistImplementoComIdentidade request,
            CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(nome: request.Nome);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos: atributos,
                    cancellationToken: cancellationToken)
                .NoSync();
            // Name uniqueness is checked first, so if both the name and the identity clash, only
            // NomeChecklistImplementoJaExiste is reported.
            if (erros != null) return erros;

            IdentidadeChecklistImplemento identidade = new IdentidadeChecklistImplemento(request.Identidade);
            bool identidadeEncontrada = await repositorioChecklistImplemento.Existe(identidade: identidade,
                    cancellationToken: cancellationToken)
                .NoSync();
            // A caller-supplied identity already present in the repository is rejected with
            // IdentidadeChecklistImplementoJaExiste and nothing is written.
            if (identidadeEncontrada) return Resultado.Evento(new IdentidadeChecklistImplementoJaExiste(request.Identidade));

            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        #endregion

        /// <summary>
        /// Returns null when the name is free and a one-event list when it is taken, which is why
        /// callers test for null rather than for emptiness.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos,
            CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioChecklistImplemento.NomeExiste(nome: atributos.Nome,
                    cancellationToken: cancellationToken)
                .NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeChecklistImplementoJaExiste(atributos.Nome.Valor));

            return null;
        }

        /// <summary>
        /// Holds the converted name so both entry points build NomeEntidade the same way before
        /// validation.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;

            public Atributos(string nome)
            {
                Nome = new NomeEntidade(nome);
            }
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeChecklistImplemento identidade,
            Atributos atributos,
            CancellationToken cancellationToken)
        {
            ChecklistImplemento checklistImplemento = new ChecklistImplemento(identidade: identidade,
                nome: atributos.Nome);

            // The aggregate is added and committed inside one unit of work; if Adicionar throws,
            // Commit is not reached and the using block disposes the unit of work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin()
                    .NoSync();
                await repositorioChecklistImplemento.Adicionar(checklistImplemento, unitOfWork.Context)
                    .NoSync();
                unitOfWork.Commit();
            }

            // The event echoes the identity and name read from the aggregate just added.
            return Resultado.Evento(new ChecklistImplementoCadastrado(identidade: checklistImplemento.Identidade.Valor,
                nome: checklistImplemento.Nome.Valor));
        }
    }
}
