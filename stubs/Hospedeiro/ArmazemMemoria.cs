// Stand-in for the host's database: an in-memory store of aggregates, one table per aggregate
// type, and the outbox of synchronization commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Solribex.Domain.Application.Messaging;

namespace Hospedeiro
{
    public sealed class ArmazemMemoria
    {
        private readonly Dictionary<Type, Dictionary<object, object>> tabelas = new Dictionary<Type, Dictionary<object, object>>();
        private readonly List<Command> saida = new List<Command>();
        private readonly object trava = new object();

        /// <summary>The synchronization commands saved so far, oldest first.</summary>
        public IReadOnlyList<Command> SaidaSincronizacao
        {
            get { lock (trava) return saida.ToList(); }
        }

        public void CriarTabela(Type tipo)
        {
            lock (trava)
            {
                if (!tabelas.ContainsKey(tipo))
                    tabelas.Add(tipo, new Dictionary<object, object>());
            }
        }

        public bool TemTabela(Type tipo)
        {
            lock (trava)
                return tabelas.ContainsKey(tipo);
        }

        /// <summary>A copy of the stored record, or null.</summary>
        public object Ler(Type tipo, object identidade)
        {
            lock (trava)
                return Tabela(tipo).TryGetValue(identidade, out var registro) ? Copia.Profunda(registro) : null;
        }

        /// <summary>Copies of every record of a type.</summary>
        public IReadOnlyList<object> Todos(Type tipo)
        {
            lock (trava)
                return Tabela(tipo).Values.Select(Copia.Profunda).ToList();
        }

        public void Gravar(Type tipo, object identidade, object registro)
        {
            lock (trava)
                Tabela(tipo)[identidade] = registro;
        }

        public void Apagar(Type tipo, object identidade)
        {
            lock (trava)
                Tabela(tipo).Remove(identidade);
        }

        public void Enviar(IEnumerable<Command> comandos)
        {
            lock (trava)
                saida.AddRange(comandos);
        }

        /// <summary>The next free number of a table whose identities hold a number in Valor.</summary>
        public int ProximoNumero(Type tipo)
        {
            lock (trava)
            {
                var numeros = Tabela(tipo).Keys.Select(k => Convert.ToInt32(k.GetType().GetProperty("Valor").GetValue(k))).ToList();
                return Math.Max(1, numeros.Count == 0 ? 1 : numeros.Max() + 1);
            }
        }

        /// <summary>
        /// Counts the stored records, other than the one it identifies, that hold the identity
        /// anywhere in their state: as a property, as a part of a composite identity or in a list.
        /// </summary>
        public long ContarReferencias(object identidade)
        {
            lock (trava)
            {
                return tabelas.Values.SelectMany(t => t).Count(r => !Equals(r.Key, identidade) && Contem(r.Value, identidade, new HashSet<object>(ReferenceEqualityComparer.Instance)));
            }
        }

        private static bool Contem(object valor, object alvo, HashSet<object> vistos)
        {
            if (valor == null || Copia.Simples(valor.GetType()) || !vistos.Add(valor))
                return false;
            if (Equals(valor, alvo))
                return true;
            if (valor is IEnumerable lista)
                return lista.Cast<object>().Any(item => Contem(item, alvo, vistos));
            return Copia.Campos(valor.GetType()).Any(c => Contem(c.GetValue(valor), alvo, vistos));
        }

        private Dictionary<object, object> Tabela(Type tipo)
        {
            return tabelas.TryGetValue(tipo, out var tabela)
                ? tabela
                : throw new InvalidOperationException($"The store has no table for {tipo.Name}: send InicializarDados first.");
        }
    }

    /// <summary>Deep copies, so that a record handed out never shares state with the stored one.</summary>
    internal static class Copia
    {
        public static object Profunda(object valor)
        {
            return Copiar(valor, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        public static bool Simples(Type tipo)
        {
            return tipo.IsPrimitive || tipo.IsEnum || tipo.IsPointer || tipo == typeof(string) || tipo == typeof(decimal)
                || tipo == typeof(DateTime) || tipo == typeof(DateTimeOffset) || tipo == typeof(TimeSpan) || tipo == typeof(Guid)
                || typeof(Type).IsAssignableFrom(tipo) || typeof(Delegate).IsAssignableFrom(tipo);
        }

        public static IEnumerable<FieldInfo> Campos(Type tipo)
        {
            for (var t = tipo; t != null; t = t.BaseType)
                foreach (var campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return campo;
        }

        private static object Copiar(object valor, Dictionary<object, object> copias)
        {
            if (valor == null || Simples(valor.GetType()))
                return valor;
            if (copias.TryGetValue(valor, out var feita))
                return feita;
            if (valor is Array vetor)
            {
                var novo = (Array)vetor.Clone();
                copias[valor] = novo;
                if (vetor.Rank == 1 && !Simples(vetor.GetType().GetElementType()))
                    for (var i = 0; i < vetor.Length; i++)
                        novo.SetValue(Copiar(vetor.GetValue(i), copias), i);
                return novo;
            }

            var copia = RuntimeHelpers.GetUninitializedObject(valor.GetType());
            copias[valor] = copia;
            foreach (var campo in Campos(valor.GetType()))
                campo.SetValue(copia, Copiar(campo.GetValue(valor), copias));
            return copia;
        }
    }
}
