using System;
using System.Threading.Tasks;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// TaskCompletionSource met een ingebouwde Tag property die kan worden gebruikt om metadata mee te geven met het object
    /// </summary>
    /// <typeparam name="TTag"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public class TaskCompletionSourceTagged<TTag,TResult>:TaskCompletionSource<TResult>
    {
        /// <summary>
        /// Extra data that travels with the completion source; the base class does not read it.
        /// </summary>
        public TTag Tag { get; set; }
		#region Constructors

		/// <summary>Creates a <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}"/>.</summary>
		public TaskCompletionSourceTagged() { }
		/// <summary>Creates a <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}"/> with the 
		/// specified options.</summary>
		/// <remarks>
		/// The <see cref="System.Threading.Tasks.Task{TResult}"/> created by this instance and accessible via its 
		/// <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}.Task">Task</see> property 
		/// will be instantiated using the 
		/// specified creationOptions. This allows the creator of the TaskCompletionSource to control and debug
		/// the TaskCreationOptions used to create the Task.
		/// </remarks>
		/// <param name="creationOptions">
		/// The options to use when creating the underlying
		/// <see cref="System.Threading.Tasks.Task{TResult}">Task</see>.
		/// </param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The <paramref name="creationOptions"/> argument specifies an invalid value for <see cref="System.Threading.Tasks.TaskCreationOptions"/>.
		/// </exception>
		public TaskCompletionSourceTagged(System.Threading.Tasks.TaskCreationOptions creationOptions)
			: base(creationOptions) { }
		/// <summary>
		/// Creates a <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}"/> whose Task property will
		/// add its state to a state object storing the supplied state information.
		/// </summary>
		/// <param name="state">state data to be stored with the underlying Task</param>
		/// <remarks>
		/// The <see cref="System.Threading.Tasks.Task{TResult}"/> created by this instance and accessible via its 
		/// <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}.Task">Task</see> property 
		/// will contain the specified state.  This allows the caller of the TaskCompletionSource to store
		/// meaningful state that can, for example, be retrieved when a related task completes.
		/// </remarks>
		public TaskCompletionSourceTagged(object state) : base(state) { }
		/// <summary>
		/// Creates a <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}"/> whose Task property will
		/// use the specified options and will add the specified state data to a state object.
		/// </summary>
		/// <param name="state">state data to be stored with the underlying Task</param>
		/// <param name="creationOptions">
		/// The options to use when creating the underlying
		/// <see cref="System.Threading.Tasks.Task{TResult}">Task</see>.
		/// </param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The <paramref name="creationOptions"/> argument specifies an invalid value for <see cref="System.Threading.Tasks.TaskCreationOptions"/>.
		/// </exception>
		/// <remarks>
		/// The <see cref="System.Threading.Tasks.Task{TResult}"/> created by this instance and accessible via its 
		/// <see cref="System.Threading.Tasks.TaskCompletionSource{TResult}.Task">Task</see> property 
		/// will be instantiated using the 
		/// specified creationOptions and will contain the specified state.  
		/// </remarks>
		public TaskCompletionSourceTagged(object state, System.Threading.Tasks.TaskCreationOptions creationOptions) : base(state, creationOptions) { }
		#endregion
	}
}
