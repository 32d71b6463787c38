/// <summary>
/// Behaves exactly as Boss1 and adds nothing of its own.
/// </summary>
public class Boss3 : Boss1 { }
