/*
 * Registers a new product type through two command shapes: in one the repository issues the
 * identity, in the other the request supplies it. Both run the same name-uniqueness check first,
 * and the identity-supplied path also refuses an identity that already exists. Both then meet in a
 * shared private Handle. It builds the aggregate, prepares synchronization commands, and writes
 * the aggregate and the synchronization inside one unit of work. Refusals and success are returned
 * as events.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.TiposProduto
{
    internal sealed class CasoUsoCadastrarTipoProduto : CommandHandler<CadastrarTipoProduto>, CommandHandler<CadastrarTipoProdutoComIdentidade>
    {
        private readonly RepositorioTipoProduto repositorioTipoProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoProduto(RepositorioTipoProduto repositorioTipoProduto, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoProduto comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoProduto = repositorioTipoProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }
        
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoProduto request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;
            
            // A new identity is only requested once the name check has passed.
            var identidade = await repositorioTipoProduto.CriarNovaIdentidade(cancellationToken).NoSync();
            
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }
        
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoProdutoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // The name is checked before the identity. A request whose name and identity both
            // already exist gets NomeTipoProdutoJaExiste, not TipoProdutoJaExiste.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;
            
            var identidade = new IdentidadeTipoProduto(request.Identidade);
            var identidadeEncontrada = await repositorioTipoProduto.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada) return Resultado.Evento(new TipoProdutoJaExiste(request.Identidade));

            // The request is passed where a CadastrarTipoProduto is expected, so the category and
            // the synchronization commands are read from it through that type.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when the name is free and a ready-made result otherwise; callers return any
        /// non-null value unchanged.
        /// </summary>
        private async Task<IEnumerable<EventMessage>?> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioTipoProduto.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeTipoProdutoJaExiste(atributos.Nome.Valor));
            return null;
        }
        
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoProduto identidade, Atributos atributos, CadastrarTipoProduto request, CancellationToken cancellationToken)
        {
            // The aggregate is built from the NomeEntidade already held in Atributos, the same
            // instance the uniqueness check used.
            var tipoProduto = new TipoProduto(identidade, new IdentidadeCategoriaProduto(request.IdentidadeCategoria), atributos.Nome);
            
            // The identity is passed to CriarComandos separately from the request, so both paths
            // hand it the identity actually used.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();
            // Adicionar and sincronizacao.Salvar share one context and are committed by the single
            // Commit call.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTipoProduto.Adicionar(tipoProduto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Event values are read back from the aggregate rather than from the request.
            return Resultado.Evento(new TipoProdutoCadastrado(tipoProduto.Identidade.Valor, tipoProduto.CategoriaProduto.Valor, tipoProduto.Nome.Valor));
        }

        /// <summary>
        /// Wraps the request's name so each handler builds its NomeEntidade once and reuses it for
        /// both the check and the aggregate.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            
            public Atributos(string nome)
            {
                Nome = new NomeEntidade(nome);
            }
        }
    }
}
