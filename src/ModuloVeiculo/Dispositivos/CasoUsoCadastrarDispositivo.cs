/*
 * Registers a new device. One command lets the repository generate the identity, and the other
 * supplies an identity that must not already exist. Both commands first turn their raw values into
 * domain values in Atributos. Both then run the same pre-validation: the name must be unused, the
 * company must exist, and the work front must exist if one is given. A shared private Handle
 * builds the aggregate and a synchronization session, adds both in one unit of work and returns a
 * DispositivoCadastrado event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    internal sealed class CasoUsoCadastrarDispositivo : CommandHandler<CadastrarDispositivo>, CommandHandler<CadastrarDispositivoComIdentidade>
    {
        private readonly RepositorioDispositivo repositorioDispositivo;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoDispositivo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarDispositivo(
            RepositorioDispositivo repositorioDispositivo,
            RepositorioEmpresa repositorioEmpresa,
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoDispositivo comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioDispositivo = repositorioDispositivo;
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarDispositivo request, CancellationToken cancellationToken)
        {
            // The raw values are converted once so validation and creation use the same value
            // objects.
            CasoUsoCadastrarDispositivo.Atributos atributos = new CasoUsoCadastrarDispositivo.Atributos(request.Empresa, request.Nome, request.FrenteTrabalho);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // A null result means every check passed. Any other result is the first error event
            // and is returned as is.
            if (erros != null) return erros;

            // A new identity is requested only after pre-validation succeeds.
            IdentidadeDispositivo identidade = await repositorioDispositivo.CriarNovaIdentidade(cancellationToken).NoSync();
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Pre-validation runs before the identity check. A request that has both a taken name and
        /// an existing identity reports NomeDispositivoJaExiste, not DispositivoJaExiste.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarDispositivoComIdentidade request, CancellationToken cancellationToken)
        {
            CasoUsoCadastrarDispositivo.Atributos atributos = new CasoUsoCadastrarDispositivo.Atributos(request.Empresa, request.Nome, request.FrenteTrabalho);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            IdentidadeDispositivo identidade = new IdentidadeDispositivo(request.Identidade);
            bool identidadeEncontrada = await repositorioDispositivo.Existe(identidade, cancellationToken).NoSync();
            // A taken identity is rejected here, before anything is written.
            if (identidadeEncontrada) return Resultado.Evento(new DispositivoJaExiste(request.Identidade));

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Checks run in a fixed order (name, company, work front) and stop at the first failure.
        /// Each failure returns a one-event result.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(CasoUsoCadastrarDispositivo.Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioDispositivo.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeDispositivoJaExiste(atributos.Nome.Valor));

            bool empresaFoiEncontrada = await repositorioEmpresa.Existe(atributos.Empresa, cancellationToken).NoSync();
            if (!empresaFoiEncontrada) return Resultado.Evento(new EmpresaNaoEncontrada(atributos.Empresa.Valor));

            if (atributos.FrenteTrabalho != null)
            {
                bool frenteTrabalhoFoiEncontrada = await repositorioFrenteTrabalho.Existe(atributos.FrenteTrabalho, cancellationToken).NoSync();
                if (!frenteTrabalhoFoiEncontrada) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(atributos.FrenteTrabalho.Valor));
            }

            // A null return, not an empty sequence, tells the callers that validation passed.
            return null;
        }

        /// <summary>
        /// The CadastrarDispositivo parameter also receives CadastrarDispositivoComIdentidade
        /// requests, so that type must be implicitly convertible to CadastrarDispositivo.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeDispositivo identidade, CasoUsoCadastrarDispositivo.Atributos atributos, CadastrarDispositivo request, CancellationToken cancellationToken)
        {
            Dispositivo dispositivo = new Dispositivo(identidade, atributos.Nome, atributos.Empresa);
            // The work front is set through the aggregate's own change method after construction.
            // The returned events are ignored here.
            if (atributos.FrenteTrabalho != null) dispositivo.AlterarFrenteTrabalho(atributos.FrenteTrabalho);

            // The identity value is passed along with the request because CadastrarDispositivo
            // carries none of its own.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used for the new aggregate, whereas the change handlers call Salvar
                // on restored ones.
                await repositorioDispositivo.Adicionar(dispositivo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event reads the values back from the aggregate, and the work front is null when
            // none was set.
            return Resultado.Evento(new DispositivoCadastrado(dispositivo.Identidade.Valor, dispositivo.Nome.Valor, dispositivo.Empresa.Valor, dispositivo.FrenteTrabalho?.Valor));
        }

        /// <summary>
        /// Read-only value holder that turns the request's int, string and nullable int into domain
        /// identity and name types.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeEmpresa Empresa;
            public readonly NomeEntidade Nome;
            public readonly IdentidadeFrenteTrabalho FrenteTrabalho;

            public Atributos(int empresa, string nome, int? frenteTrabalho)
            {
                Empresa = new IdentidadeEmpresa(empresa);
                Nome = new NomeEntidade(nome);
                // A missing work front id gives a null identity, which PreValidacao and the shared
                // Handle treat as "no work front".
                FrenteTrabalho = frenteTrabalho.HasValue ? new IdentidadeFrenteTrabalho(frenteTrabalho.Value) : null;
            }
        }
    }
}
