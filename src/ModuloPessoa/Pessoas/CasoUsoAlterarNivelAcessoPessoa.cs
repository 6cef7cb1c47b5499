/*
 * Changes a person's access level with the same load, domain change, synchronization and single
 * unit of work sequence as the other person handlers. The requested level is converted to the
 * domain NivelAcesso through its string form and applied to the aggregate. A missing person, or a
 * change the domain reports as no change, ends the call before anything is saved. The returned
 * event echoes the level as it arrived in the request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas {
    internal sealed class CasoUsoAlterarNivelAcessoPessoa : CommandHandler<AlterarNivelAcessoPessoa> {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNivelAcessoPessoa( RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoPessoa comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory ) {
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle( AlterarNivelAcessoPessoa request, CancellationToken cancellationToken ) {
            Pessoa pessoa = await this.repositorioPessoa.Restaurar( new IdentidadePessoa( request.Identidade ), cancellationToken ).NoSync();
            if ( pessoa == null ) return Resultado.Evento( new PessoaNaoEncontrada( request.Identidade ) );
            // The conversion goes through ToString and Enum.Parse, so it matches by member name or
            // numeric text. A name that matches no NivelAcesso member throws ArgumentException
            // here, before any synchronization or write.
            DomainEventCollection eventos = pessoa.AlterarNivelAcesso( (NivelAcesso) Enum.Parse( typeof( NivelAcesso ), request.NovoNivelAcesso.ToString() ) );
            if ( eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>() ) return Resultado.NenhumEvento;

            // Synchronization commands are built from the original request, not from the changed
            // aggregate. The session and the person share one unit of work context and reach
            // storage only through Commit.
            SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar( this.comandosSincronizacao.CriarComandos( request ), cancellationToken ).NoSync();
            using ( UnitOfWork unitOfWork = this.unitOfWorkFactory.Create( cancellationToken ) ) {
                await unitOfWork.Begin().NoSync();
                await this.repositorioPessoa.Salvar( pessoa, unitOfWork.Context ).NoSync();
                await sincronizacao.Salvar( unitOfWork.Context ).NoSync();
                unitOfWork.Commit();
            }
            // The event carries request.NovoNivelAcesso unconverted, not the parsed domain value.
            return Resultado.Evento( new NivelAcessoPessoaAlterado( pessoa.Identidade.Valor, request.NovoNivelAcesso ) );
        }
    }
}
