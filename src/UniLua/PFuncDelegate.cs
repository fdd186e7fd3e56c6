/*
 * Generic callback taking its state by reference, so callee changes reach the caller.
 */
namespace UniLua {
	internal delegate void PFuncDelegate<T>( ref T ud );
}
