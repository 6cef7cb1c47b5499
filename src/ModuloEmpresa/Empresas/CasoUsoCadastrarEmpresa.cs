/*
 * Registers a new company from either of two commands. One lets the repository create the
 * identity, and the other supplies it and is rejected if that identity already exists. Both
 * commands first turn the raw fields into a name and an optional address. They then reject a name
 * already in use, and finally share one creation path. That path builds the aggregate, prepares
 * synchronization records and adds both in one unit of work. It returns a single registration
 * event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoCadastrarEmpresa : CommandHandler<CadastrarEmpresa>, CommandHandler<CadastrarEmpresaComIdentidade>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEmpresa comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarEmpresa(
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEmpresa comandosSincronizacao,
            Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarEmpresa request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.Pais, request.Estado, request.Cidade);
            // Name uniqueness is checked before an identity is requested, so a rejected name never
            // causes a new identity to be created.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = await repositorioEmpresa.CriarNovaIdentidade(cancellationToken).NoSync();
            // This overload passes the repository-made identity on, because the request itself
            // carries none.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarEmpresaComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.Pais, request.Estado, request.Cidade);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeEmpresa(request.Identidade);
            // The name is checked first, so when both the name and the identity clash, only
            // NomeEmpresaJaExiste is returned.
            var identidadeEncontrada = await repositorioEmpresa.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new EmpresaJaExiste(request.Identidade));

            // The private Handle takes a CadastrarEmpresa, so this call compiles only because
            // CadastrarEmpresaComIdentidade is assignable to it.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when the name is free; the callers treat any non-null result as the events
        /// to send back and stop there.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioEmpresa.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeEmpresaJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeEmpresa identidade, Atributos atributos, CadastrarEmpresa request, CancellationToken cancellationToken)
        {
            var empresa = new Empresa(identidade, atributos.Nome);
            // The address is applied only when Construir produced one. The events AlterarEndereco
            // returns are discarded, because the reply is the single EmpresaCadastrada below.
            if (atributos.Endereco != null)
                empresa.AlterarEndereco(atributos.Endereco);

            // The identity is passed in explicitly because for CadastrarEmpresa it comes from the
            // repository, not from the request.
            var comandos = comandosSincronizacao.CriarComandos(request, identidade.Valor);
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used rather than Salvar because the aggregate is new; it shares the
                // same Commit as the synchronization records.
                await repositorioEmpresa.Adicionar(empresa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Address parts stay null in the event when no address was applied above.
            return Resultado.Evento(new EmpresaCadastrada(empresa.Identidade.Valor, empresa.Nome.Valor, empresa.Endereco?.Pais, empresa.Endereco?.Estado, empresa.Endereco?.Cidade));
        }

        /// <summary>
        /// Holds the converted name and address, so each handler builds them once from the same
        /// four request fields before validation and creation use them.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly EnderecoSimplificado Endereco;
            public Atributos(string nome, string pais, string estado, string cidade)
            {
                Nome = new NomeEntidade(nome);
                Endereco = EnderecoSimplificado.Construir(pais, estado, cidade);
            }
        }
    }
}
