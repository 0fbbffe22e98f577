// Stand-in for the Mobvista/Mintegral SDK's MVTemplate (element of MVTemplateWrapper.objects).
using System;

[Serializable]
public class MVTemplate
{
}
