/*
 * Registers a new occupation event from either of two commands: one lets the repository generate
 * the identity, the other supplies it and is rejected if that identity already exists. Both paths
 * convert the name and unit to domain values and reject a name already in use. They then meet in a
 * private Handle that builds the aggregate, prepares synchronization commands carrying the
 * identity, and adds both in one unit of work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosOcupacao
{
    internal sealed class CasoUsoCadastrarEventoOcupacao :
        CommandHandler<CadastrarEventoOcupacao>,
        CommandHandler<CadastrarEventoOcupacaoComIdentidade>
    {

        private readonly RepositorioEventoOcupacao repositorioEventoOcupacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarEventoOcupacao(
            RepositorioEventoOcupacao repositorioEventoOcupacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao,
            Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoOcupacao = repositorioEventoOcupacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarEventoOcupacao request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.UnidadeMedida);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            // PreValidacao returns null when the name is free and a one-event list otherwise, so a
            // non-null value is the failure result itself.
            if (erros != null) return erros;

            // The identity is requested only after the name check passes, so a duplicate name
            // never asks the repository for a new identity.
            IdentidadeEventoOcupacao identidade = await repositorioEventoOcupacao.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarEventoOcupacaoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.UnidadeMedida);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null) return erros;

            IdentidadeEventoOcupacao identidade = new IdentidadeEventoOcupacao(request.Identidade);

            bool identidadeEncontrada = await repositorioEventoOcupacao.Existe(
                identidade,
                cancellationToken).NoSync();

            // The name is checked first and the identity second, so a request that fails both
            // reports only the name conflict.
            if (identidadeEncontrada) return Resultado.Evento(new IdentidadeEventoOcupacaoJaExiste(request.Identidade));

            // The explicit cast lets both public paths share one private Handle and the same
            // CriarComandos overload.
            return await Handle(identidade, atributos, (CadastrarEventoOcupacao)request, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioEventoOcupacao.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado) return Resultado.Evento(new NomeEventoOcupacaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeEventoOcupacao identidade, Atributos atributos, CadastrarEventoOcupacao request, CancellationToken cancellationToken)
        {
            EventoOcupacao eventoOcupacao = new EventoOcupacao(
                identidade,
                new IdentidadeTipoEventoOcupacao(request.IdentidadeTipo),
                atributos.Nome,
                atributos.UnidadeMedida);

            // identidade.Valor is passed alongside the request so the synchronization commands
            // receive the identity actually used, whether it was generated or supplied.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request, identidade.Valor),
                cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adicionar is used here where the change handlers call Salvar. It shares the
                // unit's context with the synchronization writes, and Commit follows both.
                await repositorioEventoOcupacao.Adicionar(eventoOcupacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event takes identity, type and name from the constructed aggregate, but takes
            // the unit from the request in its message-layer type.
            return Resultado.Evento(
                new EventoOcupacaoCadastrado(eventoOcupacao.Identidade.Valor, eventoOcupacao.TipoEventoOcupacao.Valor, eventoOcupacao.Nome.Valor, request.UnidadeMedida));
        }

        /// <summary>
        /// Holds the request's name and unit already converted to domain types, so both public
        /// Handle methods validate and build from the same values. The unit is mapped by
        /// case-sensitive member name, which throws ArgumentException before any repository call
        /// when the domain enumeration lacks that name.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida UnidadeMedida;

            public Atributos(
                string nome,
                Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.UnidadeMedida unidadeMedida)
            {
                Nome = new NomeEntidade(nome);
                UnidadeMedida = (Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida)Enum.Parse(typeof(Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida), unidadeMedida.ToString(), false);
            }
        }
    }
}
