// Stand-in for the SimpleJSON library: MainScreen and Mission2Screen import its namespace and
// call nothing in it, so the namespace alone is enough.
namespace SimpleJSON {
}
