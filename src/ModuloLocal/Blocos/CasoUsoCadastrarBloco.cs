/*
 * Registers a new block from either of two commands: one where the repository creates the
 * identity, and one where the caller supplies it. Both paths build the same attributes and run a
 * shared pre-check, which answers a taken name or a missing farm with a single event. They then
 * meet in the private Handle. That method builds the Bloco, applies the optional area and contour,
 * and prepares synchronization commands. Inside one unit of work it adds the block and saves the
 * synchronization before committing, then reports success with a BlocoCadastrado event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Area;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    internal sealed class CasoUsoCadastrarBloco
        : CommandHandler<CadastrarBloco>, CommandHandler<CadastrarBlocoComIdentidade>
    {

        private readonly RepositorioBloco repositorioBloco;
        private readonly RepositorioFazenda repositorioFazenda;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarBloco(RepositorioBloco repositorioBloco, RepositorioFazenda repositorioFazenda,
            Sincronizador sincronizador, ProvedorComandosSincronizacaoBloco comandosSincronizacao, Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioBloco = repositorioBloco;
            this.repositorioFazenda = repositorioFazenda;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// CriarNovaIdentidade is called only after pre-validation passes, so a request with a
        /// taken name or an unknown farm never reaches the identity source.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarBloco request,
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(
                request.IdentidadeFazenda, request.Nome);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = await repositorioBloco.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// The duplicate-identity check runs after pre-validation. A request whose name is taken
        /// and whose identity already exists therefore gets NomeBlocoJaExiste, not BlocoJaExiste.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarBlocoComIdentidade request,
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(
                request.IdentidadeFazenda, request.Nome);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeBloco(request.Identidade);
            var identidadeEncontrada = await repositorioBloco.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new BlocoJaExiste(request.Identidade));

            // The request is accepted where a CadastrarBloco is expected, so area, contour and
            // synchronization commands come from it just as in the generated-identity path.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when every check passes, and callers test for null rather than for an empty
        /// sequence. The name is checked first, so when both checks fail only NomeBlocoJaExiste is
        /// reported.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioBloco.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeBlocoJaExiste(atributos.Nome.Valor));

            var fazendaFoiEncontrada = await repositorioFazenda.Existe(atributos.Fazenda, cancellationToken).NoSync();
            if (!fazendaFoiEncontrada)
                return Resultado.Evento(new FazendaNaoEncontrada(atributos.Fazenda.Valor));

            return null;
        }

        /// <summary>
        /// Synchronization is initialized before the unit of work opens. The block insert and the
        /// synchronization save share unitOfWork.Context and are committed together. If either
        /// throws before Commit, the using block disposes the unit of work without reaching Commit.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeBloco identidade, Atributos atributos, CadastrarBloco request,
            CancellationToken cancellationToken)
        {
            var bloco = new Bloco(identidade, atributos.Fazenda, atributos.Nome);

            // Area and contour are optional. When the request leaves one null, the block keeps it
            // unset and the success event carries null for it.
            if (request.Area != null)
                bloco.AlterarArea(new Hectare(request.Area.Value));

            if (request.Contorno != null)
                bloco.AlterarContorno(new Capacidade.Dominio.Escritorio.Modelo.Geometria(request.Contorno.ToArray()));

            var sincronizacao = await sincronizador
                                    .Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioBloco.Adicionar(bloco, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event reads its values back from the block rather than the request, so it shows
            // what AlterarArea and AlterarContorno stored.
            var evento = new BlocoCadastrado(bloco.Fazenda.Valor, bloco.Identidade.Valor, bloco.Nome.Valor,
                bloco.Area?.Value, bloco.Contorno?.Valor.ToArray());

            return Resultado.Evento(evento);
        }

        /// <summary>
        /// Turns the raw farm number and name into value objects up front, so any checking done by
        /// their constructors happens before a repository is queried.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeFazenda Fazenda;
            public readonly NomeEntidade Nome;

            public Atributos(int fazenda, string nome)
            {
                Fazenda = new IdentidadeFazenda(fazenda);
                Nome = new NomeEntidade(nome);
            }
        }
    }
}
