Shader "Custom/Diffuse" {}
