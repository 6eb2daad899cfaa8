// Stand-in for the TextMeshPro package: ButtonsControls only imports its namespace and uses nothing from it.
namespace TMPro
{
}
