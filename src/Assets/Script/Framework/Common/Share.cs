/*
 * Declares two parameterless share callbacks, one non-generic and one generic.
 */
namespace Share
{
	public delegate void ShareFunction();
	public delegate void ShareFunction<T>();
}
