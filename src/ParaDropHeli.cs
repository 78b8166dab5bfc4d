/// <summary>
/// The helicopter that drops level 8's paratroopers; it flies and drops as the C130 does.
/// </summary>
public class ParaDropHeli : C130 {
}
