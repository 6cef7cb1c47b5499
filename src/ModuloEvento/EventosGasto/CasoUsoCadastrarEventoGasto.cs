/*
 * Registers a new expense event through two commands. One lets the repository generate the
 * identity. The other takes an identity from the caller and rejects it if that identity already
 * exists. Both paths convert the message fields once into domain values in Atributos and run the
 * name-uniqueness check in PreValidacao. Both then reach the private Handle, which builds the
 * aggregate, applies any default value, and adds it with its synchronization commands in one unit
 * of work. Any failed check returns its event before anything is written.
 */
using System.Threading;
using System.Threading.Tasks;

using System;
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto
{
    internal sealed class CasoUsoCadastrarEventoGasto : CommandHandler<CadastrarEventoGasto>, CommandHandler<CadastrarEventoGastoComIdentidade>
    {
        private readonly RepositorioEventoGasto repositorioEventoGasto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarEventoGasto(
            RepositorioEventoGasto repositorioEventoGasto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoGasto = repositorioEventoGasto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarEventoGasto request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.UnidadeMedida, request.ValorPadrao);

            // PreValidacao signals success with null and failure with a non-null event list. A
            // non-null list is returned to the caller unchanged.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // The new identity is requested only after the name check passes.
            var identidade = await repositorioEventoGasto.CriarNovaIdentidade(cancellationToken).NoSync();
            // The original request is forwarded so the shared path can read IdentidadeTipo and
            // build the synchronization commands.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarEventoGastoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.UnidadeMedida, request.ValorPadrao);

            // The name is checked before the identity. If both are taken, the caller receives
            // NomeEventoGastoJaExiste.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeEventoGasto(request.Identidade);
            // A caller-supplied identity that already exists returns
            // IdentidadeEventoGastoJaExiste, and no aggregate is created.
            var identidadeEncontrada = await repositorioEventoGasto.Existe(identidade, cancellationToken).NoSync();

            if (identidadeEncontrada)
                return Resultado.Evento(new IdentidadeEventoGastoJaExiste(request.Identidade));

            // This call passes a CadastrarEventoGastoComIdentidade to a parameter typed
            // CadastrarEventoGasto, so the first must be convertible to the second. Inside the
            // method, CriarComandos is chosen by the CadastrarEventoGasto type.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Queries the repository for the name and returns NomeEventoGastoJaExiste with the name's
        /// text when it is found. Otherwise it returns null.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioEventoGasto.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeEventoGastoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeEventoGasto identidade, Atributos atributos, CadastrarEventoGasto request, CancellationToken cancellationToken)
        {
            // The aggregate is built from the domain values in Atributos and the type identity
            // taken from the request.
            var eventoGasto = new EventoGasto(identidade, new IdentidadeTipoEventoGasto(request.IdentidadeTipo), atributos.Nome, atributos.UnidadeMedida);
            // The default value is applied after construction and only when it is present. The
            // events returned by AlterarValorPadrao are not used.
            if (atributos.ValorPadrao != null)
                eventoGasto.AlterarValorPadrao(atributos.ValorPadrao);

            // The synchronization commands receive the resolved identity value, whether it was
            // generated or supplied by the caller.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used here instead of Salvar, inside the same Begin, save and Commit
                // sequence as the other handlers.
                await repositorioEventoGasto.Adicionar(eventoGasto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The returned event is read from the aggregate's own identity, type and name.
            return Resultado.Evento(new EventoGastoCadastrado(eventoGasto.Identidade.Valor, eventoGasto.TipoEventoGasto.Valor, eventoGasto.Nome.Valor));
        }

        /// <summary>
        /// Holds the domain forms of the name, unit and optional default value, so both command
        /// paths convert and validate the same way.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly UnidadeMedida UnidadeMedida;
            public readonly ValorPadrao ValorPadrao;

            public Atributos(string nome, Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.UnidadeMedida unidadeMedida, float? valorPadrao)
            {
                Nome = new NomeEntidade(nome);
                // The message enum becomes the domain enum by name through ToString and then
                // Enum.Parse. A name missing from the domain enum throws ArgumentException. An
                // undefined numeric value parses as that number.
                UnidadeMedida = (UnidadeMedida)Enum.Parse(typeof(UnidadeMedida), unidadeMedida.ToString());
                // A missing default value stays null, and the shared Handle uses that null to skip
                // AlterarValorPadrao.
                ValorPadrao = valorPadrao.HasValue ? new ValorPadrao(valorPadrao.Value) : null;
            }
        }
    }
}
