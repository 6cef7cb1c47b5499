/*
 * Registers a new implement from one of two commands: one where the repository issues the
 * identity, and one where the caller supplies it. Both handlers turn the raw request fields into
 * an Atributos value and run the same pre-validation, returning the first failure as an event
 * instead of going on. The supplied-identity path also refuses an identity that is already stored.
 * The shared private Handle builds the Implemento aggregate, applies the optional fields, and
 * prepares synchronization commands. It then adds the aggregate and saves the synchronization
 * inside one unit of work, and reports ImplementoCadastrado built from the aggregate's values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Time;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    /// <summary>
    /// Handles both registration commands so they share one validation and persistence path; the
    /// public handlers differ only in how the identity is obtained.
    /// </summary>
    internal sealed class CasoUsoCadastrarImplemento :
        CommandHandler<CadastrarImplemento>,
        CommandHandler<CadastrarImplementoComIdentidade>
    {
        /// <summary>
        /// Used for name and identity checks, for issuing new identities and for adding the
        /// aggregate.
        /// </summary>
        private readonly RepositorioImplemento repositorioImplemento;
        private readonly RepositorioTipoImplemento repositorioTipoImplemento;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarImplemento(
            RepositorioImplemento repositorioImplemento,
            RepositorioTipoImplemento repositorioTipoImplemento,
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioImplemento = repositorioImplemento;
            this.repositorioTipoImplemento = repositorioTipoImplemento;
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarImplemento request, CancellationToken cancellationToken)
        {
            // Converts the raw request values into domain value types once, so validation and
            // construction read the same objects.
            var atributos = new Atributos(
                request.TipoImplemento,
                request.Empresa,
                request.Nome,
                request.Fabricante,
                request.Largura,
                request.TempoManobra);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // A non-null result is the failure event from pre-validation, returned as this
            // command's outcome.
            if (erros != null) return erros;

            // The identity is requested only after validation succeeds, so no identity is asked
            // for on behalf of a rejected command.
            var identidade = await repositorioImplemento.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarImplementoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(
                request.TipoImplemento,
                request.Empresa,
                request.Nome,
                request.Fabricante,
                request.Largura,
                request.TempoManobra);

            // Pre-validation runs before the identity check, so a request with both a duplicate
            // name and a taken identity reports only NomeImplementoJaExiste.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            var identidade = new IdentidadeImplemento(request.Identidade);

            var identidadeEncontrada = await repositorioImplemento.Existe(identidade, cancellationToken).NoSync();
            // A caller-chosen identity that is already stored ends the command with
            // ImplementoJaExiste and nothing persisted.
            if (identidadeEncontrada) return Resultado.Evento(new ImplementoJaExiste(request.Identidade));

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when every check passes, otherwise an event for the first failing check.
        /// Checks run in order (name, then implement type, then company), so a request with a
        /// duplicate name and a missing company reports only NomeImplementoJaExiste.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioImplemento.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeImplementoJaExiste(atributos.Nome.Valor));

            var tipoImplementoFoiEncontrado = await repositorioTipoImplemento.Existe(atributos.TipoImplemento, cancellationToken).NoSync();
            if (!tipoImplementoFoiEncontrado) return Resultado.Evento(new TipoImplementoNaoEncontrado(atributos.TipoImplemento.Valor));

            var empresaFoiEncontrada = await repositorioEmpresa.Existe(atributos.Empresa, cancellationToken).NoSync();
            if (!empresaFoiEncontrada) return Resultado.Evento(new EmpresaNaoEncontrada(atributos.Empresa.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeImplemento identidade,
            Atributos atributos,
            CadastrarImplemento request,
            CancellationToken cancellationToken)
        {
            var implemento = new Implemento(
                identidade,
                new IdentidadeTipoImplemento(atributos.TipoImplemento.Valor),
                atributos.Nome,
                atributos.Empresa);

            // Optional values are applied only when the request supplied them; an absent one is
            // left as the Implemento constructor set it.
            if (atributos.Fabricante != null)
                implemento.AlterarFabricante(atributos.Fabricante);

            if (atributos.Largura.HasValue)
                implemento.AlterarLargura(atributos.Largura);

            if (atributos.TempoManobra.HasValue)
                implemento.AlterarTempoManobra(atributos.TempoManobra);

            // Synchronization commands are derived from the request and the identity now in use,
            // so both registration paths synchronize under the final identity.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            // Adding the aggregate and saving the synchronization share one unit of work, so they
            // commit together; if either step throws, Commit is never reached.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioImplemento.Adicionar(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event is filled from the aggregate rather than the request, so it reports what
            // the aggregate holds after construction and the Alterar calls.
            var identificador = implemento.Identidade.Valor;
            var tipo = implemento.TipoImplemento.Valor;
            var nome = implemento.Nome.Valor;
            var empresa = implemento.Empresa.Valor;
            var fabricante = implemento.Fabricante?.Valor;
            // Unwraps the nullable Metre and then its float, e.g. a request width of 3.5 becomes
            // Metre 3.5 and is reported as 3.5; a missing width stays null.
            float? largura = implemento.Largura == null ? (float?)null : implemento.Largura.Value.Value;
            float? tempoManobra = implemento.TempoManobra == null ? (float?)null : implemento.TempoManobra.Value.Value;

            return Resultado.Evento(
              new ImplementoCadastrado(
                identificador, tipo,
                nome, empresa,
                fabricante,
                largura, tempoManobra));
        }

        /// <summary>
        /// Holds the request's values as domain types. Nullable request fields stay null here,
        /// which is what the optional Alterar calls test for.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeTipoImplemento TipoImplemento;
            public readonly IdentidadeEmpresa Empresa;
            public readonly NomeEntidade Nome;
            public readonly Fabricante Fabricante;
            public readonly Metre? Largura;
            public readonly Second? TempoManobra;

            public Atributos(
                int tipoImplemento, int empresa, string nome,
                string fabricante, float? largura, float? tempoManobra)
            {
                TipoImplemento = new IdentidadeTipoImplemento(tipoImplemento);
                Empresa = new IdentidadeEmpresa(empresa);
                Nome = new NomeEntidade(nome);
                // A null fabricante stays null, so AlterarFabricante is skipped.
                Fabricante = fabricante == null ? null : new Fabricante(fabricante);
                // A null largura becomes a null Metre?, so AlterarLargura is skipped; any supplied
                // value, including 0, is wrapped and applied.
                Largura = largura == null ? (Metre?)null : new Metre(largura.Value);
                TempoManobra = tempoManobra == null ? (Second?)null : new Second(tempoManobra.Value);
            }
        }
    }
}
