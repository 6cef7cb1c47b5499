/*
 * Registers a Cargo from either of two commands. In one, the repository generates the identity; in
 * the other, the caller supplies it. Both public Handle methods wrap the name, run the shared
 * duplicate-name check in PreValidation and settle on an identity. They then delegate to the
 * private Handle, which creates the entity, initializes synchronization, and adds the entity and
 * the synchronization records under one unit of work. Rejections are returned as events.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using CargoEntidade = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo.Cargo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Cargos
{
    internal sealed class CasoUsoCadastrarCargo
       : CommandHandler<CadastrarCargo>, CommandHandler<CadastrarCargoComIdentidade>
    {
        private readonly RepositorioCargo repositorioCargo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCargo comandosSincronizacao;
        /// <summary>
        /// Creates the unit of work shared by the entity insert and the synchronization save.
        /// </summary>
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarCargo(RepositorioCargo repositorioCargo,
                                     Sincronizador sincronizador,
                                     ProvedorComandosSincronizacaoCargo comandosSincronizacao,
                                     UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioCargo = repositorioCargo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarCargo request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // PreValidation returns null when the name is free, so only a non-null result ends the
            // command early.
            var erros = await PreValidation(atributos, cancellationToken).NoSync();
            if(erros is not null) return erros;

            // A new identity is requested only after the name check passes, so a rejected command
            // never consumes one.
            var identidadeCargo = await repositorioCargo.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidadeCargo, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarCargoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // The name is checked before the supplied identity. A command repeating both an
            // existing name and an existing identity therefore gets NomeCargoJaExiste, not
            // CargoJaExiste.
            var erros = await PreValidation(atributos, cancellationToken).NoSync();
            if (erros is not null) return erros;

            var identidadeCargo = new IdentidadeCargo(request.Identidade);

            // This check is specific to the caller-supplied identity. The other overload obtains
            // its identity from CriarNovaIdentidade instead.
            var identidadeEncontrada = await repositorioCargo.Existe(identidadeCargo, cancellationToken).NoSync();

            if (identidadeEncontrada)
                return Resultado.Evento(new CargoJaExiste(request.Identidade));

            return await Handle(identidadeCargo, atributos, request, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidation(Atributos atributos, CancellationToken cancellationToken)
        {
            // The lookup uses the wrapped NomeEntidade, not the raw request string.
            var nomeFoiEncontrado = await repositorioCargo.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeCargoJaExiste(atributos.Nome.Valor));

            // Null signals that validation passed. The duplicate case above returns
            // NomeCargoJaExiste with the raw name value.
            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeCargo identidade,
                                                             Atributos atributos,
                                                             CadastrarCargo request,
                                                             CancellationToken cancellationToken)
        {
            var cargo = new CargoEntidade(identidade, atributos.Nome);

            // The commands receive identidade.Valor along with the request. The identity may have
            // been generated inside this handler.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adding the entity and saving synchronization share one context, so Commit writes
                // both together. An exception before Commit skips it.
                await repositorioCargo.Adicionar(cargo, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The values are read from the created entity, that is, the settled identity and the
            // wrapped name.
            return Resultado.Evento(new CargoCadastrado(cargo.Identidade.Valor, cargo.Nome.Valor));

        }

        /// <summary>
        /// Holds the value objects built once from a command. The same NomeEntidade then serves the
        /// name check and entity creation.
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
