/*
 * Creates an item belonging to an existing vehicle checklist. It handles two commands that differ
 * only in where the identity comes from: generated by the repository, or given by the caller and
 * refused if already present. Each path builds Atributos and runs PreValidacao. It then delegates
 * to the private Handle overload, which constructs ItemChecklistVeiculo and adds it in its own
 * unit of work. Every result is a one-event collection, either a refusal or
 * ItemChecklistVeiculoCadastrado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistVeiculo
{
    internal sealed class CasoUsoCadastrarItemChecklistVeiculo : CommandHandler<CadastrarItemChecklistVeiculo>,
        CommandHandler<CadastrarItemChecklistVeiculoComIdentidade>
    {
        private readonly RepositorioItemChecklistVeiculo repositorioItemChecklistVeiculo;
        private readonly RepositorioChecklistVeiculo repositorioChecklistVeiculo;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarItemChecklistVeiculo(RepositorioItemChecklistVeiculo repositorioItemChecklistVeiculo, RepositorioChecklistVeiculo repositorioChecklistVeiculo, UnitOfWorkFactory unitOfWorkFactory)
            : base()
        {
            this.repositorioItemChecklistVeiculo = repositorioItemChecklistVeiculo;
            this.repositorioChecklistVeiculo = repositorioChecklistVeiculo;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarItemChecklistVeiculo request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.ChecklistVeiculo, request.Nome);
            // A non-null result from PreValidacao is already the refusal event, so it is returned
            // unchanged.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // Reached only when validation passed, so no identity is generated for a refused
            // command.
            var identidade = await repositorioItemChecklistVeiculo.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarItemChecklistVeiculoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.ChecklistVeiculo, request.Nome);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            IdentidadeItemChecklistVeiculo identidade = new IdentidadeItemChecklistVeiculo(request.Identidade);
            // Checked after PreValidacao. A caller-supplied identity already in the repository
            // yields IdentidadeItemChecklistVeiculoJaExiste, and the item is not created.
            var identidadeEncontrada = await ((RepositorioLeituraItemChecklistVeiculo) repositorioItemChecklistVeiculo).Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new IdentidadeItemChecklistVeiculoJaExiste(request.Identidade));

            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Runs the name check and then the parent check, returning at the first failure; null
        /// means the command may proceed. For example, an unknown checklist with an unused name
        /// yields ChecklistVeiculoNaoEncontrado carrying that checklist's number.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            // Only the name is passed to NomeExiste, so a name taken under any vehicle checklist
            // blocks the new item.
            var nomeFoiEncontrado = await ((RepositorioLeituraItemChecklistVeiculo) repositorioItemChecklistVeiculo).NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeItemChecklistVeiculoJaExiste(atributos.Nome.Valor));
            
            // The cast to RepositorioLeituraChecklistVeiculo exposes Existe. A false result means
            // the parent checklist is absent, and the item is refused.
            var checklistVeiculoFoiEncontrado = await ((RepositorioLeituraChecklistVeiculo) repositorioChecklistVeiculo).Existe(atributos.ChecklistVeiculo, cancellationToken).NoSync();
            if (!checklistVeiculoFoiEncontrado)
                return Resultado.Evento(new ChecklistVeiculoNaoEncontrado(atributos.ChecklistVeiculo.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeItemChecklistVeiculo identidade, Atributos atributos, CancellationToken cancellationToken)
        {
            // The success event at the end reads identity, parent checklist and name back from
            // this aggregate.
            var implemento = new Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo.ItemChecklistVeiculo(identidade, atributos.ChecklistVeiculo, atributos.Nome);
            
            // The item is added and committed within one unit of work created with the caller's
            // cancellation token. An exception from Adicionar leaves Commit unexecuted.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioItemChecklistVeiculo.Adicionar(implemento, unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ItemChecklistVeiculoCadastrado(implemento.Identidade.Valor, implemento.IdentidadeChecklistVeiculo.Valor, implemento.Nome.Valor));
        }

        private readonly struct Atributos
        {
            public readonly IdentidadeChecklistVeiculo ChecklistVeiculo;
            public readonly NomeEntidade Nome;

            /// <summary>
            /// Both inputs are wrapped into their domain value types here, so each Handle works
            /// with IdentidadeChecklistVeiculo and NomeEntidade rather than a raw int and string.
            /// </summary>
            public Atributos(int tipoItemChecklistVeiculo, string nome)
                : this()
            {
                ChecklistVeiculo = new IdentidadeChecklistVeiculo(tipoItemChecklistVeiculo);
                Nome = new NomeEntidade(nome);
            }
        }
    }
}
