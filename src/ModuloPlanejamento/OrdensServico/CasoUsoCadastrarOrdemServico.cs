/*
 * Registers a new service order through two entry points that differ only in where the identity
 * comes from. One asks the repository for a fresh identity, and the other takes the caller's
 * identity and rejects it if an order already uses it. Both first convert the raw request fields
 * into domain values and run the shared pre-validation. They then hand off to one private method
 * that builds the aggregate, stamps the creation date, writes it together with a synchronisation
 * session inside a single unit of work, and returns the registered event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Infra = Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
    internal sealed class CasoUsoCadastrarOrdemServico : Infra.CommandHandler<CadastrarOrdemServico>, Infra.CommandHandler<CadastrarOrdemServicoComIdentidade>
    {
        private readonly RepositorioOrdemServico repositorioOrdemServico;
        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao;
        private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarOrdemServico(RepositorioOrdemServico repositorioOrdemServico, RepositorioMicroPlanejamento repositorioMicroPlanejamento, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao, Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioOrdemServico = repositorioOrdemServico;
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<Infra.EventMessage>> Handle(CadastrarOrdemServico request, CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(request.IdentidadeMicroPlanejamento, request.Nome, request.NomeCurto);

            IEnumerable<Infra.EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            // The identity is requested only after validation passes, so a rejected request never
            // asks the repository for one.
            IdentidadeOrdemServico identidade = await repositorioOrdemServico.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<Infra.EventMessage>> Handle(CadastrarOrdemServicoComIdentidade request, CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(request.IdentidadeMicroPlanejamento, request.Nome, request.NomeCurto);

            IEnumerable<Infra.EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            // Validation runs before the existence check, so a request with both a taken name and
            // a taken identity reports only the name conflict.
            IdentidadeOrdemServico identidade = new IdentidadeOrdemServico(request.Identidade);
            bool identidadeEncontrada = await repositorioOrdemServico.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada) return Resultado.Evento(new OrdemServicoJaExiste(request.Identidade));

            // The ComIdentidade request is passed where a CadastrarOrdemServico is expected, so
            // both entry points build their synchronisation commands through the same
            // CriarComandos call.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when every check passes and a one-event result at the first failure, so
        /// callers test for null rather than for an empty sequence. The checks run in a fixed
        /// order: full name, then the micro-planning's existence, then the short name. For example,
        /// a request with a taken name and a missing micro-planning reports only the name conflict.
        /// </summary>
        private async Task<IEnumerable<Infra.EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioOrdemServico.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeOrdemServicoJaExiste(atributos.Nome.Valor));

            bool microPlanejamentoFoiEncontrado = await repositorioMicroPlanejamento.Existe(atributos.MicroPlanejamento, cancellationToken).NoSync();
            if (!microPlanejamentoFoiEncontrado) return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(atributos.MicroPlanejamento.Valor));

            // The short name is optional, and when it is absent it is neither checked for
            // uniqueness nor set on the aggregate.
            if (atributos.NomeCurto != null)
            {
                bool nomeCurtoFoiEncontrado = await repositorioOrdemServico.NomeCurtoExiste(atributos.NomeCurto, cancellationToken).NoSync();
                if (nomeCurtoFoiEncontrado) return Resultado.Evento(new NomeCurtoOrdemServicoJaExiste(atributos.NomeCurto.Valor));
            }

            return null;
        }

        private async Task<IEnumerable<Infra.EventMessage>> Handle(IdentidadeOrdemServico identidade, Atributos atributos, CadastrarOrdemServico request, CancellationToken cancellationToken)
        {
            OrdemServico ordemServico = new OrdemServico(identidade, atributos.MicroPlanejamento, atributos.Nome);
            // The creation date is read from the clock in UTC while the aggregate is built, before
            // the synchronisation session or the transaction starts.
            ordemServico.AlterarDataCriacao(new DataCriacaoOrdemServico(DateTime.UtcNow));
            if (atributos.NomeCurto != null) ordemServico.AlterarNomeCurto(atributos.NomeCurto);

            // The generated or supplied identity value is passed alongside the request when the
            // synchronisation commands are built.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();
            using (Solribex.Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioOrdemServico.Adicionar(ordemServico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Adicionar and the session's Salvar share the unit-of-work context. An exception
                // before Commit leaves the using block to dispose the unit of work without a
                // commit.
                unitOfWork.Commit();
            }

            // The event reports the stored creation date (UTC).
            return Resultado.Evento(new OrdemServicoCadastrada(ordemServico.MicroPlanejamento.Valor, ordemServico.Identidade.Valor, ordemServico.Nome.Valor, ordemServico.NomeCurto?.Valor, ordemServico.DataCriacao.Valor));
        }

        /// <summary>
        /// Holds the request's raw fields converted once into domain value types, so both entry
        /// points and the pre-validation work with the same objects.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeMicroPlanejamento MicroPlanejamento;
            public readonly NomeEntidade Nome;
            public readonly NomeCurtoEntidade NomeCurto;

            public Atributos(int microPlanejamento, string nome, string nomeCurto)
            {
                this.MicroPlanejamento = new IdentidadeMicroPlanejamento(microPlanejamento);
                this.Nome = new NomeEntidade(nome);
                // A null short name stays null instead of being wrapped, which is how later steps
                // tell that none was given.
                this.NomeCurto = nomeCurto != null ? new NomeCurtoEntidade(nomeCurto) : null;
            }
        }
    }
}
