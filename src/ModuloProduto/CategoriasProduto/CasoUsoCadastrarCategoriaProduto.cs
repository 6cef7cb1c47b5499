/*
 * Registers a new product category from either of two commands. One command lets the repository
 * generate the identity; the other supplies the identity itself. Both public handlers first run
 * PreValidacao to reject a name that already exists. Both then converge on a private Handle, which
 * builds the aggregate, starts a synchronization session, and adds the category and the session in
 * one unit of work. The handlers share no state between calls beyond the injected dependencies.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.CategoriasProduto
{
    internal sealed class CasoUsoCadastrarCategoriaProduto
        : CommandHandler<Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.CadastrarCategoriaProduto>,
          CommandHandler<CadastrarCategoriaProdutoComIdentidade>
    {
        private readonly RepositorioCategoriaProduto repositorioCategoriaProduto;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCategoriaProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarCategoriaProduto(RepositorioCategoriaProduto repositorioCategoriaProduto,
                                               RepositorioPessoa repositorioPessoa,
                                               Sincronizador sincronizador,
                                               ProvedorComandosSincronizacaoCategoriaProduto comandosSincronizacao,
                                               UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioCategoriaProduto = repositorioCategoriaProduto;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// This path asks the repository for a new identity only after the name has passed
        /// validation. No identity is created for a request that is rejected.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.CadastrarCategoriaProduto request, CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(request.Nome);

            // PreValidacao signals success with null, so the test below is for null, not for an
            // empty event list.
            var erros = await PreValidacao(atributos,
                                           cancellationToken: cancellationToken).NoSync();

            if (erros != null)
                return erros;

            IdentidadeCategoriaProduto identidade = await repositorioCategoriaProduto.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade,
                                atributos,
                                request,
                                cancellationToken).NoSync();
        }
        /// <summary>
        /// This path keeps the caller's identity, so it must also be checked for a clash with an
        /// existing category.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarCategoriaProdutoComIdentidade request, CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(request.Nome);

            var erros = await PreValidacao(atributos,
                                           cancellationToken: cancellationToken).NoSync();

            if (erros != null)
                return erros;

            IdentidadeCategoriaProduto identidade = new IdentidadeCategoriaProduto(request.Identidade);

            // The name is validated before the identity. When both the name and the identity are
            // already taken, only NomeCategoriaProdutoJaExiste is returned.
            bool identidadeEncontrada = await repositorioCategoriaProduto.Existe(identidade, cancellationToken).NoSync();

            if (identidadeEncontrada)
                return Resultado.Evento(new CategoriaProdutoJaExiste(request.Identidade));

            return await Handle(identidade,
                                atributos,
                                request,
                                cancellationToken).NoSync();
        }
        /// <summary>
        /// Returns a one-event result when the name is already registered, and null otherwise.
        /// Callers rely on null meaning "continue".
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioCategoriaProduto.NomeExiste(atributos.Nome,
                                                                                  cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeCategoriaProdutoJaExiste(atributos.Nome.Valor));

            return null;
        }
        /// <summary>
        /// This is the shared persistence path. The request with an identity is passed in here as
        /// CadastrarCategoriaProduto. The identity is given separately, so the synchronization
        /// commands carry whichever identity was generated or supplied.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeCategoriaProduto identidade, Atributos atributos, Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.CadastrarCategoriaProduto request, CancellationToken cancellationToken)
        {
            CategoriaProduto categoriaProduto = new CategoriaProduto(identidade,
                                                                               atributos.Nome);

            // The session is prepared before the unit of work opens, and it is saved inside that
            // unit of work.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adicionar is used rather than Salvar because the category is new. It shares the
                // context with the session, and both are confirmed by the single Commit.
                await repositorioCategoriaProduto.Adicionar(categoriaProduto, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }
            // The event reads its values from the aggregate, so it reports the identity and name
            // that were actually stored.
            return Resultado.Evento(new CategoriaProdutoCadastrada(categoriaProduto.Identidade.Valor,
                                                                                   categoriaProduto.Nome.Valor));
        }
        /// <summary>
        /// Atributos builds the NomeEntidade once. The same value object is then used for the
        /// duplicate check and for constructing the category.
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
