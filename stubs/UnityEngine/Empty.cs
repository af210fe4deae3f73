namespace UnityEngine { } namespace Prime31 { }
