/*
 * Creates a new mission for an operational contract and a plot, after a chain of existence checks,
 * and persists it with its synchronization session. Handle converts the raw ids and name into
 * value objects, then checks name uniqueness, contract existence, plot existence and identity
 * uniqueness in that order. It returns the first failing check as an event. A passing request
 * builds the aggregate, applies the optional name, dates, status and map, and adds it in one unit
 * of work together with a session created from the request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.Missoes
{
    internal sealed class CasoUsoCadastrarMissao :
        CommandHandler<CadastrarMissao>
    {
        private readonly RepositorioMissao repositorioMissao;
        /// <summary>
        /// The contract and plot repositories are only queried with Existe here. The mission
        /// repository is both queried and written.
        /// </summary>
        private readonly RepositorioLeituraContratoOperacional repositorioContratoOperacional;
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarMissao(RepositorioMissao repositorioMissao, RepositorioLeituraContratoOperacional repositorioContratoOperacional, RepositorioTalhao repositorioTalhao, Sincronizador sincronizador, ProvedorComandosSincronizacaoMissao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMissao = repositorioMissao;
            this.repositorioContratoOperacional = repositorioContratoOperacional;
            this.repositorioTalhao = repositorioTalhao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }


        public async Task<IEnumerable<EventMessage>> Handle(CadastrarMissao request, CancellationToken cancellationToken)
        {
            // The value objects are built once, so the checks and the identity share the same
            // instances. A null request name becomes a null Nome.
            Atributos atributos = new Atributos(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.Nome);
            
            // Name uniqueness runs only when a name was given. Because each check returns at the
            // first failure, a request with a taken name and an unknown plot reports only
            // NomeMissaoJaExiste.
            if (atributos.Nome != null)
            {
                bool nomeFoiEncontrado = await repositorioMissao.NomeExiste(atributos.Nome, cancellationToken).NoSync();
                if (nomeFoiEncontrado)
                    return Resultado.Evento(new NomeMissaoJaExiste(atributos.Nome.Valor));
            }
            
            bool contratoOperacionalEncontrado = await repositorioContratoOperacional.Existe(atributos.ContratoOperacional, cancellationToken).NoSync();
            if (!contratoOperacionalEncontrado)
            {
                return Resultado.Evento(new ContratoOperacionalNaoEncontrado(atributos.ContratoOperacional.OrdemServico.Valor, atributos.ContratoOperacional.Operacao.Valor));
            }
            
            bool talhaoFoiEncontrado = await repositorioTalhao.Existe(atributos.Talhao, cancellationToken).NoSync();
            if (!talhaoFoiEncontrado)
                return Resultado.Evento(new TalhaoNaoEncontrado(atributos.Talhao.Valor));

            // The identity is the contract-plus-plot pair, so a second mission for the same pair
            // is rejected as MissaoJaExiste even when the name differs.
            IdentidadeMissao identidade = new IdentidadeMissao(atributos.ContratoOperacional, atributos.Talhao);
            
            bool identidadeEncontrada = await repositorioMissao.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
            {
                return Resultado.Evento(new MissaoJaExiste(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao));
            }
            
            // The events returned by the aggregate's setters are not inspected. The aggregate's
            // resulting state is what gets added and reported.
            Missao missao = new Missao(identidade);
            if (atributos.Nome != null)
                missao.AlterarNome(atributos.Nome);

            if (request.DataInicio.HasValue)
                missao.AlterarDataInicio(request.DataInicio.Value);

            if (request.DataFim.HasValue)
                missao.AlterarDataFim(request.DataFim.Value);

            // Status is required. Any value other than Aberta or Fechada throws
            // InvalidEnumArgumentException after all repository checks have run but before the
            // unit of work opens, so nothing is stored.
            switch (request.Status)
            {
                case StatusMissao.Aberta:
                    missao.Abrir();
                    break;
                case StatusMissao.Fechada:
                    missao.Fechar();
                    break;
                default:
                    throw new InvalidEnumArgumentException(nameof(request.Status), (int)request.Status, typeof(StatusMissao));
            }
            if (request.MapaAplicacao is not null)
                missao.AlterarMapaAplicacao(request.MapaAplicacao);
            
            // Adicionar and the session save share unitOfWork.Context, and Commit follows both, so
            // an exception in either save skips the commit.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMissao.Adicionar(missao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event reads the aggregate rather than the request, so it reports whatever the
            // setters left on it. Status is derived from EstaAberta: true gives Aberta, false
            // gives Fechada.
            return Resultado.Evento(
                new MissaoCadastrada(
                    atributos.ContratoOperacional.OrdemServico.Valor,
                    atributos.ContratoOperacional.Operacao.Valor,
                    missao.Identidade.Talhao.Valor,
                    missao.Nome?.Valor,
                    missao.DataInicio,
                    missao.DataFim,
                    missao.EstaAberta ? StatusMissao.Aberta : StatusMissao.Fechada,
                    missao.MapaAplicacao
                )
            );
        }
        
        /// <summary>
        /// Holds the request's ids and optional name as domain value objects. As a readonly struct
        /// it is copied by value, and its fields cannot be reassigned after construction.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeContratoOperacional ContratoOperacional;
            public readonly IdentidadeTalhao Talhao;
            public readonly NomeEntidade Nome;

            public Atributos(int ordemServico, int operacao, int talhao, string nome)
            {
                ContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(ordemServico), new IdentidadeOperacao(operacao));
                Talhao = new IdentidadeTalhao(talhao);
                Nome = nome is not null ? new NomeEntidade(nome) : null;
            }
        }
    }
}
