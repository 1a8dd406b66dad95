namespace Fenvato.Smartpoint.Enterprise.Context.Core
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Data.Entity;
	using System.Linq;

	/// <summary>
	/// An in-memory implementation of <see cref="IDbSet{T}"/> backed by an observable collection.
	/// </summary>
	/// <typeparam name="T">The type of entity for which a set should be created.</typeparam>
	[Serializable]
	public sealed class CustomDbSet<T> : IDbSet<T>, IList<T> where T : class
	{
		/// <summary>
		/// Local exposes this collection directly, so changes made through Local show up in queries
		/// and enumeration.
		/// </summary>
		private readonly ObservableCollection<T> data;
		private readonly IQueryable query;

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomDbSet{T}"/> class.
		/// </summary>
		public CustomDbSet()
		{
			data = new ObservableCollection<T>();
			// The query wraps the live collection rather than a snapshot, so items added later are
			// visible to LINQ queries without rebuilding it.
			query = data.AsQueryable();
		}

		/// <summary>
		/// Gets local data.
		/// </summary>
		public ObservableCollection<T> Local => data;

		Type IQueryable.ElementType => query.ElementType;

		T IList<T>.this[int index] { get => data[index]; set => data[index] = value; }

		int ICollection<T>.Count => data.Count;

		bool ICollection<T>.IsReadOnly => false;

		System.Linq.Expressions.Expression IQueryable.Expression => query.Expression;

		IQueryProvider IQueryable.Provider => query.Provider;

		/// <summary>
		/// Finding by key values is not supported by this set.
		/// </summary>
		/// <param name="keyValues">
		/// The values of the primary key for the entity to be found.
		/// </param>
		/// <returns>Never returns; always throws.</returns>
		public T Find(params object[] keyValues)
		{
			// Tests that resolve entities by key must query the set instead, because this method
			// always throws.
			throw new NotImplementedException("Derive from CustomDbSet<T> and override Find");
		}

		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Entity Type.</returns>
		public T Add(T item)
		{
			data.Add(item);
			return item;
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Entity Type.</returns>
		public T Remove(T item)
		{
			data.Remove(item);
			return item;
		}

		/// <summary>
		/// Attaches the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Entity Type.</returns>
		public T Attach(T item)
		{
			// Attach only appends to the collection; no change state is tracked, so attaching an
			// item twice stores it twice.
			data.Add(item);
			return item;
		}

		/// <summary>
		/// Detaches the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>Entity Type.</returns>
		public T Detach(T item)
		{

			// Only the first matching instance is removed; a missing item is ignored and still
			// returned.
			data.Remove(item);
			return item;
		}

		/// <summary>
		/// Creates this instance.
		/// </summary>
		/// <returns>Entity Type.</returns>
		public T Create() => Activator.CreateInstance<T>();

		/// <summary>
		/// Creates the specified derived entity.
		/// </summary>
		/// <typeparam name="TDerivedEntity">The type of the derived entity.</typeparam>
		/// <returns>Derived entity type.</returns>
		public TDerivedEntity Create<TDerivedEntity>()
			where TDerivedEntity : class, T => Activator.CreateInstance<TDerivedEntity>();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => data.GetEnumerator();
		IEnumerator<T> IEnumerable<T>.GetEnumerator() => data.GetEnumerator();

		/// <summary>
		/// Bypasses the public Add, but both only append to the collection, so behaviour matches.
		/// </summary>
		void ICollection<T>.Add(T item) => data.Add(item);
		void ICollection<T>.Clear() => data.Clear();

		bool ICollection<T>.Contains(T item) => data.Contains(item);

		void ICollection<T>.CopyTo(T[] array, int arrayIndex) => data.CopyTo(array, arrayIndex);

		int IList<T>.IndexOf(T item) => data.IndexOf(item);

		void IList<T>.Insert(int index, T item) => data.Insert(index, item);

		void IList<T>.RemoveAt(int index) => data.RemoveAt(index);

		bool ICollection<T>.Remove(T item) => data.Remove(item);
	}
}
