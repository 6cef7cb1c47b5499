/*
 * Registers a new occupation event type with a name and a classification, under an identity the
 * repository generates or one the caller supplies. Each public Handle converts the request into
 * attributes and rejects a name already in use. The supplied-identity path also rejects an
 * identity already taken. Both then hand off to the private Handle, which builds the aggregate,
 * starts a synchronization session, and adds the aggregate and saves the session in one unit of
 * work before committing. Rejections come back as single result events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using static System.Threading.Tasks.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoOcupacao
{
    internal sealed class CasoUsoCadastrarTipoEventoOcupacao :
        CommandHandler<CadastrarTipoEventoOcupacao>,
        CommandHandler<CadastrarTipoEventoOcupacaoComIdentidade>
    {
        private readonly RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoEventoOcupacao(RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoOcupacao = repositorioTipoEventoOcupacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoOcupacao request, System.Threading.CancellationToken cancellationToken)
        {
            // Building the attributes parses the classification, so a value that cannot be mapped
            // fails here with an exception before any repository call.
            var atributos = new Atributos(request.Nome, request.Classificacao.ToString());

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            // The identity is requested only after the name check passes, so rejected requests
            // never obtain a new identity.
            IdentidadeTipoEventoOcupacao identidade = await repositorioTipoEventoOcupacao.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoOcupacaoComIdentidade request, System.Threading.CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.Classificacao.ToString());

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            var identidade = new IdentidadeTipoEventoOcupacao(request.Identidade);

            bool identidadeEncontrada = await repositorioTipoEventoOcupacao.Existe(identidade, cancellationToken).NoSync();
            // This is reached only when the name is free, so a request with both a taken name and
            // a taken identity reports the name conflict.
            if (identidadeEncontrada)
                return Resultado.Evento(new IdentidadeTipoEventoOcupacaoJaExiste(request.Identidade));

            // The supplied-identity request is passed where a CadastrarTipoEventoOcupacao is
            // expected, so the synchronization commands and the final event are built from it
            // through that type.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, System.Threading.CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioTipoEventoOcupacao.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeTipoEventoOcupacaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoEventoOcupacao identidade, Atributos atributos, CadastrarTipoEventoOcupacao request, System.Threading.CancellationToken cancellationToken)
        {
            var tipoEventoOcupacao = new TipoEventoOcupacao(identidade, atributos.Nome, atributos.Classificacao);

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoEventoOcupacao.Adicionar(tipoEventoOcupacao, unitOfWork.Context).NoSync();

                // The session is saved through the same context as the new aggregate, so both fall
                // under the single Commit below.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The classification in the event is taken from the request, not from the parsed
            // value, while the identity and name come from the aggregate.
            return Resultado.Evento(new TipoEventoOcupacaoCadastrado(tipoEventoOcupacao.Identidade.Valor, tipoEventoOcupacao.Nome.Valor, request.Classificacao));
        }

        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly ClassificacaoTipoEventoOcupacao Classificacao;

            public Atributos(string nome, string classificacao)
            {
                Nome = new NomeEntidade(nome);
                // The request value is turned into text and parsed by member name, ignoring case,
                // into the domain enum. Enum.Parse throws ArgumentException when the text is
                // neither a member name nor a number. For example, a request value whose name has
                // no match in this enum stops the registration here.
                Classificacao = (ClassificacaoTipoEventoOcupacao)Enum.Parse(typeof(ClassificacaoTipoEventoOcupacao), classificacao, ignoreCase: true);
            }
        }
    }
}
