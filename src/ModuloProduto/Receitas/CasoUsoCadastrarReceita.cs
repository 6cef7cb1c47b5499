/*
 * Registers a new recipe from either of two commands: one where the repository creates the
 * identity and one where the caller supplies it. Both paths build the same Atributos from the
 * request and reject a name the repository already has. They then meet in the private Handle,
 * which builds the Receita aggregate and starts a synchronization session. It adds the recipe and
 * saves the session in one unit of work, then returns a ReceitaCadastrada event. The
 * caller-supplied path also refuses an identity that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using System.Threading;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.ComponenteRegistrador;
using Solribex.Domain.Model;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Receitas
{
    internal sealed class CasoUsoCadastrarReceita :
        CommandHandler<CadastrarReceita>,
        CommandHandler<CadastrarReceitaComIdentidade>
    {
        private readonly RepositorioReceita repositorioReceita;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceita comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;


        public CasoUsoCadastrarReceita(
            RepositorioReceita repositorioReceita,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceita comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceita = repositorioReceita;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarReceita request, CancellationToken cancellationToken)
        {
            // Atributos is built first so that the name check and the aggregate both use the same
            // converted values.
            var atributos = new Atributos(request.Nome, request.ItemsReceita);

            // PreValidacao runs before CriarNovaIdentidade, so no identity is requested from the
            // repository for a name that will be rejected.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // A non-null result carries the rejection events; null means validation passed.
            if (erros != null)
                return erros;

            IdentidadeReceita identidade = await repositorioReceita
                .CriarNovaIdentidade(cancellationToken)
                .NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarReceitaComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.ItemsReceita);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeReceita(request.Identidade);

            bool identidadeEncontrada = await repositorioReceita
                .Existe(identidade, cancellationToken)
                .NoSync();

            // An identity that is already in the repository yields ReceitaJaExiste, and nothing is
            // written.
            if(identidadeEncontrada)
                return Resultado.Evento(new ReceitaJaExiste(request.Identidade));

            // The private Handle takes a CadastrarReceita, so this command is passed to it as that
            // type. The sync commands are then created from it together with the supplied
            // identity.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null rather than an empty sequence when the name is free, because null is what
        /// both callers test for.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioReceita
                .NomeExiste(atributos.Nome, cancellationToken)
                .NoSync();

            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeReceitaJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeReceita identidade,
            Atributos atributos,
            CadastrarReceita request,
            CancellationToken cancellationToken)
        {
            // The aggregate receives the items both at construction and again through
            // AlterarItems. The events that AlterarItems returns are not used here.
            var receita = new Receita(identidade, atributos.Nome, atributos.Items);

            receita.AlterarItems(atributos.Items);

            // Sync commands are built from the request together with the identity value, which
            // covers the path where the identity was generated rather than sent.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken)
                .NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adicionar is used rather than Salvar because the recipe is new. It and the sync
                // session share the context that is committed below.
                await repositorioReceita.Adicionar(receita, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event is built from the aggregate's Items rather than the request, so it
            // reflects what the aggregate holds after AlterarItems.
            var itemsCadastrados = receita
                .Items
                .Select(x => new ItemReceitaReceitaCadastrado(x.Produto.Valor, x.Concentracao.Valor))
                .ToArray();

            var receitaCadastrada = new ReceitaCadastrada(receita.Identidade.Valor, receita.Nome.Valor, itemsCadastrados);

            return Resultado.Evento(receitaCadastrada);
        }

        /// <summary>
        /// Carries the request's name and items after conversion to domain values. Being a readonly
        /// struct, it is copied by value when passed to PreValidacao and the private Handle.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly ItemReceita[] Items;

            public Atributos(string nome, IEnumerable<Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados.ItemReceitaReceita> items)
            {
                Nome = new NomeEntidade(nome);

                // Each item becomes a product identity and a Porcentagem. A null list yields null
                // from ?., which goes through OrEmptyIfNull before ToArray.
                Items = (items?.Select(x => new ItemReceita(
                    new IdentidadeProduto(x.Produto.Identidade),
                    new Porcentagem(x.Concentracao))))
                    .OrEmptyIfNull()
                    .ToArray();
            }
        }
    }
}
