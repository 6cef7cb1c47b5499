/*
 * Registers a new talhao for either of two commands: one where the repository creates the
 * identity, and one where the caller supplies it. Both public handlers wrap the raw bloco id and
 * name in Atributos and run PreValidacao, stopping with its event if it returns one. They then
 * hand off to the private Handle, which builds the Talhao and prepares the synchronization
 * commands. Inside one unit of work it adds the talhao and saves the synchronization before
 * committing. Rejections come back as events rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion.Injection;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    [Injectable]

    internal sealed class CasoUsoCadastrarTalhao : CommandHandler<CadastrarTalhao>, CommandHandler<CadastrarTalhaoComIdentidade>
    {
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly RepositorioBloco repositorioBloco;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTalhao(
            RepositorioTalhao repositorioTalhao
            , RepositorioBloco repositorioBloco
            , Sincronizador sincronizador
            , ProvedorComandosSincronizacaoTalhao comandosSincronizacao
            , UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioTalhao = repositorioTalhao;
            this.repositorioBloco = repositorioBloco;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Here the identity is requested from the repository only after PreValidacao passes, so a
        /// rejected request never asks for one.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTalhao request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadeBloco, request.Nome);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            IdentidadeTalhao identidade = await this.repositorioTalhao.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// This path also rejects an identity already in the repository with TalhaoJaExiste. That
        /// check runs after PreValidacao, so a duplicate name or missing bloco is reported first.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTalhaoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadeBloco, request.Nome);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeTalhao(request.Identidade);
            bool identidadeEncontrada = await this.repositorioTalhao.Existe(identidade, cancellationToken).NoSync();
            if(identidadeEncontrada)
                return Resultado.Evento(new TalhaoJaExiste(request.Identidade));

            // The request is passed where a CadastrarTalhao is expected, so its Area and Contorno
            // are read exactly as in the other path.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when the request may proceed, otherwise a single rejection event. The name
        /// check runs first, so a request with a taken name and an unknown bloco reports only
        /// NomeTalhaoJaExiste.
        /// </summary>
        private async Task<IEnumerable<EventMessage>?> PreValidacao(Atributos atributos
            , CancellationToken cancellationToken
        )
        {
            bool nomeFoiEncontrado = await this.repositorioTalhao.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeTalhaoJaExiste(atributos.Nome.Valor));

            bool blocoFoiEncontrada = await this.repositorioBloco.Existe(atributos.Bloco, cancellationToken).NoSync();
            if(!blocoFoiEncontrada)
                return Resultado.Evento(new BlocoNaoEncontrado(atributos.Bloco.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTalhao identidade
            , Atributos atributos
            , CadastrarTalhao request
            , CancellationToken cancellationToken
        )
        {
            var talhao = new Talhao(identidade, atributos.Bloco, atributos.Nome);
            // Area and Contorno are optional; a null field in the request leaves that value of the
            // talhao untouched. Area is read as hectares.
            if (request.Area != null)
                talhao.AlterarArea(new Solribex.Mathematics.Model.Dimensions.Area.Hectare(request.Area.Value));

            if (request.Contorno != null)
                talhao.AlterarContorno(new Geometria(request.Contorno?.ToArray()));

            // The synchronization commands are built from the request and the new identity value
            // before the unit of work opens.
            var sincronizacao = await this.sincronizador
                        .Inicializar(this.comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            // The insert and the synchronization save share unitOfWork.Context, and Commit is
            // reached only if both finish without throwing.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await this.repositorioTalhao.Adicionar(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event is built from the talhao rather than the request; Area and Contorno use
            // null-conditional access and come out null when the talhao holds none.
            return Resultado.Evento(new TalhaoCadastrado(talhao.Bloco.Valor, talhao.Identidade.Valor, talhao.Nome.Valor, talhao.Area?.Value, talhao.Contorno?.Valor.ToArray()));
        }

        /// <summary>
        /// Holds the request's raw bloco id and name as value objects, so both public handlers
        /// validate and build with the same types.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeBloco Bloco;
            public readonly NomeEntidade Nome;

            public Atributos(int bloco, string nome)
            {
                this.Bloco = new IdentidadeBloco(bloco);
                this.Nome = new NomeEntidade(nome);
            }
        }
    }
}
